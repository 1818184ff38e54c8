/*
 * Builds and manages the top-level node of the console tree. The constructor sets display data,
 * marks writer data stale and creates the backup and collection folders. It then checks target
 * portal connections unless disabled, builds the child folders, and checks write access to both
 * folders. CreateChildren rebuilds all children from scratch and also runs from OnRefresh after
 * device data is marked stale. Its m_schedulesNode is the folder that the schedule lookup and
 * delete helpers search. Most steps catch exceptions and log them or show an error rather than
 * letting them escape.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.IO;
using Microsoft.ManagementConsole;
using System.Diagnostics;

namespace ValvoRa
{
	/// <summary>
	/// Class: EqlRootNode
	/// Description:
	///     The root node of the snapin
	/// </summary>
	public class EqlRootNode : SolbemexScopeNode
	{
		public EqlWriterListNode    m_writersNode;
		public SolbemexVolumeListNode	m_volumesNode;
        public SolbemexCollectionListNode m_collectionsNode;
		public SolbemexScheduleListNode	m_schedulesNode;
		public EqlProviderListNode	m_providersNode;
		public EqlVdsProviderListNode	m_vdsNode;
		public SolbemexShadowListNode	m_shadowsNode;
		/// <summary>
		/// Empty unless marking writers stale throws; it then holds the load error text, and the
		/// constructor skips building child nodes.
		/// </summary>
		public string               m_loadError;

		public EqlRootNode()
		{
			m_loadError = "";

			// The connecting dialog stays open while the folders are created and closes before any
			// connection check or message box can appear.
			SolbemexWaitDialog form = new SolbemexWaitDialog(Properties.Resources.TITLE_APPLICATION, Properties.Resources.TITLE_CONNECTING);
			
			DisplayName		= Properties.Resources.TITLE_DISPLAY_NAME;
			NodeID = Properties.InternalResources.LBL_ROOT;
			ImageIndex = SelectedImageIndex = (int)ICONS.cyleria16;
			EnabledStandardVerbs = StandardVerbs.Refresh | StandardVerbs.Properties;

			AddView( Properties.Resources.LBL_VIEW_ROOT_NODE, typeof(EqlRootView ));
			HelpTopic = "hit-user-guide.chm::/hit-asm.htm";
			bool bPopulateChildren = true;
			try
			{
				EqlRequestor.WritersStale = true;
			}
			catch ( Exception ex )
			{
				m_loadError = Properties.Resources.MSG_ERR_APP_LOAD + ex.ToString();
				bPopulateChildren = false;
			}
            // Folders are created before ValidateWriteAccess runs, so the permission check tests
            // directories that normally exist.
            CreateDefaultFolders();

			form.Close();
			if ( !EqlSettings.s_disableConnectionVerification )
			{
				VerifyConnections();
			}
			// After a load error the root has no children until a refresh rebuilds them.
			if ( bPopulateChildren )
			{
                CreateChildren( true );
			}
        
            ValidateWriteAccess();		
		}

		protected override void OnRefresh( AsyncStatus status )
		{
            EqlUtil.DebugMessage("EqlRootNode.OnRefresh > Setting devices to stale.");
            // Marking device data stale makes the child nodes rebuilt next read fresh device
            // information.
            SolbemexWMI.s_deviceInfoStale = true;
            ((SolbemexSnapIn)SnapIn).m_ignoreNextNodeSelection = true;
            // The children are rebuilt before the base refresh runs.
            CreateChildren(true);
			base.OnRefresh(status);
		}

        public override void CreateChildren(bool forceRepoll)
        {
            EqlUtil.DebugMessage("EqlRootNode.CreateChildren > Creating child nodes.");
            // The progress dialog expects six steps. Step 4 is skipped when no scheduler is
            // present, and the provider nodes get no step of their own.
            SolbemexWaitDialog form = new SolbemexWaitDialog(Properties.Resources.TITLE_APPLICATION, Properties.Resources.TITLE_CREATE_CHILD_NODE, 6);

            // Removing the existing children first keeps a refresh from adding a second copy of
            // each folder.
            RemoveChildren();
            MoveDialog();
            form.UpdateProgress(1, Properties.Resources.MSG_PROGRS_DISCOVR);
            m_writersNode = new EqlWriterListNode();
            AddChildNode(m_writersNode);

            form.UpdateProgress(2, Properties.Resources.MSG_PROGRS_START_VDS);
            m_volumesNode = new SolbemexVolumeListNode();
            AddChildNode(m_volumesNode);

            form.UpdateProgress(3, Properties.Resources.MSG_PROGRS_POP_COLL);
            m_collectionsNode = new SolbemexCollectionListNode();
            AddChildNode(m_collectionsNode);

            // With no scheduler, no schedule folder is added and m_schedulesNode is not assigned
            // here; the schedule helpers treat null as no schedules.
            if (((SolbemexSnapIn)SnapIn).m_bSchedulerPresent)
            {
                form.UpdateProgress(4, Properties.Resources.MSG_PROGRS_POP_SCHED);
                m_schedulesNode	= new SolbemexScheduleListNode();
                AddChildNode(m_schedulesNode);
            }

            form.UpdateProgress(5, Properties.Resources.MSG_PROGRS_POP_COPY);
            m_shadowsNode = new SolbemexShadowListNode();
            AddChildNode(m_shadowsNode);

            // The provider and VDS provider folders exist only in advanced user mode.
            if ( EqlSettings.s_advancedUserMode )
            {
                m_providersNode = new EqlProviderListNode();
                AddChildNode(m_providersNode);

                m_vdsNode = new EqlVdsProviderListNode();
                AddChildNode(m_vdsNode);
            }

            form.UpdateProgress(6, Properties.Resources.MSG_PROGRS_POP_SUPP);

            SolbemexScopeNode csHelp = new SolbemexScopeNode();
            csHelp.DisplayName = Properties.Resources.TITLE_CS_NAME;
			// The support node's id is the root id and its display name joined by a dot, so it
			// stays distinct from the other children.
			csHelp.NodeID =  Properties.InternalResources.LBL_ROOT + "." + csHelp.DisplayName;
			csHelp.ImageIndex = csHelp.SelectedImageIndex = (int)ICONS.support16;
            csHelp.AddHtmlView(Properties.Resources.LBL_CS_HTML_VIEW, EqlSettings.s_supportUrl);
			AddChildNode(csHelp);

            form.Close();
        }

		/// <summary>
		/// Finds the top-level window titled with the application name and moves it up by its own
		/// height. For example, top 300 and bottom 400 give a height of 100, so the window moves to
		/// 200..300. Errors are only written to debug output.
		/// </summary>
		private void MoveDialog()
		{
			try
			{
				IntPtr handle = SolbemexStorageApi.FindWindow( null, Properties.Resources.TITLE_APPLICATION );
				// A zero handle means no window with that title was found, and nothing is moved.
				if ( !handle.Equals(null) && (handle != (IntPtr)0) )
				{
					RECT rect= new RECT();
					if ( SolbemexStorageApi.GetWindowRect( handle, ref rect ) )
					{
						int height = rect.bottom - rect.top;
						int width = rect.right - rect.left;
						rect.top -= height;
						rect.bottom -= height;
						SolbemexStorageApi.MoveWindow( handle, rect.left, rect.top, width, height, true );
					}
					return;
				}
			}
			catch ( Exception ex )
			{
				Debug.Write( "MoveDialog > Exception caught." + ex );
			}
		}

		/// <summary>
		/// Adds the general, CHAP, backup and notification option pages, in that order, to the
		/// root's property sheet.
		/// </summary>
		protected override void OnAddPropertyPages( PropertyPageCollection propertyPageCollection )
		{
            propertyPageCollection.Add( new SolbemexOptionsGeneralPropertyPage(this) );
            propertyPageCollection.Add( new SolbemexOptionsChapPropertyPage(this) );
            propertyPageCollection.Add( new SolbemexOptionsBackupPropertyPage(this) );
            propertyPageCollection.Add( new SolbemexOptionsNotificationPropertyPage(this) );
		}
		internal void ShowPropertyPages()
		{
			string strPropertyPage = Properties.Resources.PARAM_PROPERTIES;

			base.ShowPropertySheet( strPropertyPage );
		}


        /// <summary>
        /// Checks the two folders separately, so a user can see two error messages, one per folder.
        /// </summary>
        private void ValidateWriteAccess()
        {
	        try
	        {
		        DirectoryInfo dirInfo;
		        string msg;

		        dirInfo = new DirectoryInfo(EqlSettings.s_backupDocumentFolder);
		        if ( !EqlUtil.CheckWritePermisions(dirInfo) )
		        {
			        msg = Properties.Resources.MSG_ERR_BCKP_PERMISSIONS + EqlSettings.s_backupDocumentFolder;
			        msg += Properties.Resources.MSG_ERR_USE_PROP_WINDOW_CHG_LOCATION;
			        MessageBox.Show( msg, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Error );
		        }

		        dirInfo = new DirectoryInfo(EqlSettings.s_collectionFolder);
		        if ( !EqlUtil.CheckWritePermisions(dirInfo) )
		        {
			        string collMsg;
			        collMsg = Properties.Resources.MSG_ERR_COLL_PERMISSIONS + EqlSettings.s_collectionFolder;
			        collMsg += Properties.Resources.MSG_ERR_USE_PROP_WINDOW_CHG_LOCATION;
			        MessageBox.Show( collMsg, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Error );
		        }
	        }
	        catch ( Exception ex )
	        {
		        ShowErrorMsg( "Unable to create default folders to store backup documents.", ex);
	        }
        }

        /// <summary>
        /// Only folders that do not exist yet are created; a failure shows one error message and
        /// skips any folder not yet handled.
        /// </summary>
        private void CreateDefaultFolders()
        {
	        try
	        {
		        if ( !Directory.Exists(EqlSettings.s_backupDocumentFolder) )
		        {
                    EqlUtil.DebugMessage("EqlRootNode.CreateDefaultFolders > Creating default backup folder.");
			        Directory.CreateDirectory(EqlSettings.s_backupDocumentFolder);
		        }

		        if ( !Directory.Exists(EqlSettings.s_collectionFolder) )
                {
                    EqlUtil.DebugMessage("EqlRootNode.CreateDefaultFolders > Creating default collections folder.");
			        Directory.CreateDirectory(EqlSettings.s_collectionFolder);
		        }
	        }
	        catch ( Exception ex )
	        {
		        ShowErrorMsg( "Unable to create default folders to store backup documents.", ex);
	        }
        }

        public string GetScheduleNameFromScheduleID( string scheduleID )
        {
	        try
	        {
		        // An empty id, or no schedule folder or children, returns "" without searching.
		        if ( scheduleID.Length == 0 )
                {
			        return "";
		        }
		        if ( m_schedulesNode == null || m_schedulesNode.Children.Count == 0 )
		        {
			        return "";
		        }

		        foreach ( SolbemexScheduleNode child in m_schedulesNode.Children )
		        {
			        // The match ignores case under the current culture, and the first matching
			        // schedule wins.
			        if ( child.m_scheduleId.Equals(scheduleID, StringComparison.CurrentCultureIgnoreCase) )
			        {
                        string name = child.m_taskName;
						// With a prefix P, a task named P followed by "Nightly" returns "Nightly";
						// names without the prefix are returned unchanged.
						if (name.StartsWith(Properties.InternalResources.TASK_PREFIX))
						{
							// Only the leading prefix goes.
							name = name.Substring(Properties.InternalResources.TASK_PREFIX.Length);
						}
						return name;
			        }
		        }
		        return "";
	        }
	        catch ( Exception ex )
	        {
		        // Any exception, including a null id, is logged and yields "".
		        EqlUtil.DebugMessage("EqlRootNode.GetScheduleNameFromScheduleID > Exception caught. " + ex);
		        return "";
	        }
        }

        /// <summary>
        /// Deletes every schedule whose object id matches, ignoring case, up to the first delete
        /// that fails. Returns true only if at least one deletion succeeded.
        /// </summary>
        public bool DeleteScheduleUsingObjectID( string ObjectID )
        {
	        try
	        {
		        // An empty id, or no schedule folder or children, returns false without deleting
		        // anything.
		        if ( ObjectID.Length == 0 )
                {
			        return false;
		        }
		        if ( m_schedulesNode == null || m_schedulesNode.Children.Count == 0 )
		        {
			        return false;
		        }
                int nbDeleted = 0;
                bool match = true;
                // Deleting may change Children while it is being enumerated, so the scan starts
                // over after each delete and stops after a full pass with no match.
                while (match && m_schedulesNode.Children.Count > 0 )
                {
                    match = false;
                    foreach (SolbemexScheduleNode child in m_schedulesNode.Children)
                    {
                        if (child.m_objectId.Equals(ObjectID, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (child.DeleteScheduleNode())
                            {
                                nbDeleted++;
                                EqlUtil.DebugMessage("EqlRootNode.DeleteScheduleUsingObjectID > Schedule successfully deleted for " + ObjectID);
                                match = true; // restart the foreach collection loop
                            }
                            // A failed delete ends the scan: the rebuilt tree would match the
                            // same schedule again.
                            break;
                        }
                    }
                }
                // A scan with no match, or one that ends on a failed delete, still returns true if
                // an earlier pass deleted a schedule.
                if (nbDeleted > 0)
                {
			        return true;
		        }
		        return false;
	        }
	        catch ( Exception ex )
	        {
		        EqlUtil.DebugMessage("EqlRootNode.DeleteScheduleUsingObjectID > Exception caught. " + ex);
		        return false;
	        }
        }

	    /// <summary>
	    /// Asks the requestor to gather target portals, then reads each by index into an array
	    /// sized to that count. One portal whose discovery failed is enough to show the
	    /// verification dialog, and it shows all portals. When no portals are found, a message box
	    /// says so instead. Exceptions are only logged.
	    /// </summary>
	    public void VerifyConnections()
	    {
		    bool warning = false;
		    try
		    {
			    int nPortals;
			    nPortals = EqlRequestor.GatherTargetPortals();
			    SOLBEMEX_TARGET_PORTAL_INFO[] portals = new SOLBEMEX_TARGET_PORTAL_INFO[nPortals];
			    for ( int i=0; i<nPortals; i++ )
			    {
				    portals[i] = EqlRequestor.GetTargetPortal(i);
				    // Any status other than discovery success counts as a problem; the loop still
				    // reads every remaining portal.
				    if ( portals[i].s_discoverCode != Interop.SolbemexVssApi.EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_SUCCESS )
				    {
					    warning = true;
				    }
			    }

			    // Zero portals always gets the message box, and the warning branch is not reached.
			    if ( nPortals == 0 )
			    {
				    MessageBox.Show( Properties.Resources.MSG_VERIFY_NONE_FOUND, Properties.Resources.TITLE_VERIFY_NONE_FOUND, MessageBoxButtons.OK);
			    }
			    else if ( warning )
			    {
				    EqlVerificationDialog verDialog = new EqlVerificationDialog(portals);
				    verDialog.ShowDialog();
			    }
		    }
		    catch ( Exception ex )
		    {
			    EqlUtil.DebugMessage( "VerifyConnections > Exception caught ", ex );
		    }
	    }
	}
}
