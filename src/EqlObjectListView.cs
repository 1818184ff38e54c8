using System;
using Microsoft.ManagementConsole;
using System.Windows.Forms;

namespace ValvoRa
{
	/// <summary>
	/// Class: EqlObjectListView
	/// Description:
	///     Generic View class to display info from a selected "folder" class, displays list
	///     of children nodes
	/// </summary>
	internal class EqlObjectListView : SolbemexFormView
	{
		public EqlObjectListView()	{}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize(status);

			// The second column has an empty header, and each row gives it an empty value.
			SetColumn( 0, Properties.Resources.LBL_COMPONENTS, 150 );
			SetColumn( 1, "", 50);
			Refresh();
		}

		public override void Refresh()
		{
			try
			{
				base.Refresh();
				// A node of another type throws on the cast and is only logged, with no error row
				// shown.
				SolbemexObjectListNode node = (SolbemexObjectListNode) ScopeNode;
				if ( node == null )
				{
					AddError(Properties.Resources.MSG_ERR_NULL_PARENT);

					return;
				}

				for ( int i = 0; i < node.Children.Count; ++i )
				{
                    SolbemexScopeNode oNode = (SolbemexScopeNode)node.Children[i];
					AddProperty( oNode.DisplayName, "" );
				}
			}
			catch ( Exception ex )
			{
				EqlUtil.DebugMessage( "SolbemexObjectListNode.Refresh > Exception cught. " + ex);
			}
		}
	}
}
