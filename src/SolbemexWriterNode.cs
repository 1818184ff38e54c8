using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Windows.Forms;

using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;


namespace ValvoRa
{
	/**
	 * Cyleria writer node implementation
	 * 
	 **/
	public class SolbemexWriterNode : SolbemexScopeNode
	{

		public EqlWriter m_writer;

		/**
		 * Construct a new SolbemexWriterNode.
		 * 
		 *@param writer  in writer object parameter pointer to writer object.
		 * 
		 **/
		public SolbemexWriterNode( EqlWriter writer ) : base()
		{
			// The setter casts, so anything assigned here must be a EqlWriter or the cast
			// throws InvalidCastException.
			DataObject = writer;
			DisplayName = writer.m_displayName;
			// The node ID is the writer list title plus the display name; children built below
			// derive their IDs from this value, so it must be set before CreateChildren runs.
			this.NodeID = Properties.Resources.TITLE_WRITER_LIST_NAME + "." + DisplayName;
		
			if( writer.m_bNativeSupport )
				ImageIndex = SelectedImageIndex = (int)(ICONS.SQLapp32);
			else ImageIndex = SelectedImageIndex = (int)(ICONS.unsupportedapp);

			this.EnabledStandardVerbs |= StandardVerbs.Print; 

			AddView( Properties.Resources.LBL_VIEW_WRITER, typeof( SolbemexWriterView ) );

			// The children are built once in the constructor; OnRefresh only marks the caches
			// stale and leaves the rebuild to ValidateTree.
			CreateChildren(true);

			
		}
		/**
		 * Set and Get the data object
		 * Refer MMC base dll for details.
		 * 
		 * 
		 **/
		public override object DataObject
		{
			get { return( m_writer ); }
			set { m_writer = (EqlWriter) value; }
		}

		/**
		 * Refreshes the node and all of its immediate children.
		 * Refer MMC base dll for details
		 * 
		 *@param status the asychronous status scope node.
		 *
		 **/
		public void Refresh( AsyncStatus status )
		{

			OnRefresh( status );
		}
		/**
		 * Refreshes the node and all of its immediate children.
		 * Refer MMC base dll for details
		 * 
		 *@param status the asychronous status scope node.
		 *
		 **/
		protected override void OnRefresh(AsyncStatus status)
		{
			// Invalidate the volumes and fields cached in EqlRequestor
			EqlRequestor.WritersStale = true;
			// Both flags are set before ValidateTree so that the tree is rebuilt from fresh writer
			// and volume data rather than from the cached copies.
			EqlRequestor.VolumesStale = true;

			( (SolbemexSnapIn) SnapIn ).ValidateTree( );

		}//end OnRefresh 

		/**
		 * Creates the children under logical path.
		 * 
		 *@param forceRepoll forces the node to repolled
		 *
		 **/
		public override void CreateChildren(bool forceRepoll)
		{
			// The wait cursor is only reset at the end of the method; an exception outside the
			// per-component try would leave it showing.
			Cursor.Current = Cursors.WaitCursor;

			// Remove all of the child nodes first.
			RemoveChildren();

			// Add the components
			SolbemexScopeNode parentNode;

			foreach( EqlComponent component in m_writer.m_components )
			{
				// Each component has its own try, so one bad logical path is logged and skipped
				// while the remaining components are still added.
				try
				{
					// Determine the parent node for this component
					parentNode = this;
					// A null or empty logical path puts the component directly under the writer
					// node.
					if( ( component.m_logicalPath != null ) && ( component.m_logicalPath.Length > 0 ) )
					{
						// Determine if any of the nodes in the logical path already exists within the tree
						string[] arrLogPath    = component.m_logicalPath.Split( '\\' );
						// Each segment is looked up under the node found for the previous segment,
						// so shared path prefixes reuse one folder node. For example "A\B" and
						// "A\C" both hang under a single "A" node.
						foreach( string strLogPath in arrLogPath )
						{
							// See if a child already exists.  
							SolbemexScopeNode testNode = parentNode.FindChildNode( strLogPath );
							// If it doesn't create it
							if( testNode == null )
							{
								// Assign the node an ID so that we can find it later
								// The name is a combination of the selected node ID and the name of this node.
								string fullPath = NodeID + "." + strLogPath;

								// The ID is built from this writer's NodeID and the segment name
								// only, not the full path, so the same segment name at two depths
								// produces the same ID.
								testNode = new SolbemexObjectListNode( fullPath );
								testNode.Tag = strLogPath;
								testNode.DataObject = strLogPath;
								testNode.DisplayName = strLogPath;
								parentNode.AddChildNode( testNode );
							}

							// Start at the new parent node and work down the path for the rest of the items in the array
							parentNode = testNode;
						}
					}

					// The component node takes its parent's NodeID, which is the deepest folder
					// node or the writer node when there is no path.
					SolbemexComponentNode newNode = new SolbemexComponentNode( component, parentNode.NodeID );
					parentNode.AddChildNode( newNode );
				}
				catch( Exception e )
				{
					EqlUtil.DebugMessage( "SolbemexWriterNode.CreateChildren > Exception caught. " + e );
				}

			}

			Cursor.Current = Cursors.Default;
		
		}//end CreateChildren

	

	}//end class SolbemexWriterNode

}//end namespace ValvoRa
