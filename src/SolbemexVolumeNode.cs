using System;
using System.Windows.Forms;

using Microsoft.ManagementConsole;
using Action = Microsoft.ManagementConsole.Action;
using Interop.SolbemexVssApi;


namespace ValvoRa
{
	// ===========================================================================================================
	/// <summary>
	/// TreeView node to represent a locally visible storage volume (mounted volume or mount point)
	/// </summary>
	// ===========================================================================================================
	public class SolbemexVolumeNode : SolbemexScopeNode
	{
		public SolbemexVolume		m_volume;				///< Cahched volume properties

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Creates an instance of the volume tree node
		/// </summary>
		/// <param name="volume">Volume object</param>
		/// ------------------------------------------------------------------------
		public SolbemexVolumeNode(SolbemexVolume volume)
		{
			// Cache the volume
            this.DataObject = volume;

			// Set node properties
			this.DisplayName = volume.Label;
            // Node IDs are the volume list title plus the mount, so two nodes for the same mount
            // share one ID.
            this.NodeID = ValvoRa.Properties.Resources.TITLE_VOL_LIST + "." + this.DisplayName;

            // Add action pane verbs on the volume node
            this.EnabledStandardVerbs |= StandardVerbs.Properties;

			// Add images
			this.ImageIndex = this.SelectedImageIndex = volume.ImageIndex;

			// Result pane view - Give a name to the view i.e. a name to the tab used to switch between different views
			AddView(ValvoRa.Properties.Resources.LBL_VIEW_VOL_NODE, typeof(SolbemexVolumeView));

            // Create menu items dependent on volume type
			if (this.m_volume.SupportsAnyTypeOfShadowCopy)
			{
				// Create a copy set (not applicable to XP)
				this.ActionsPaneItems.Add(new Action(ValvoRa.Properties.Resources.ACT_CREATE_COPY_SET, ValvoRa.Properties.Resources.DESC_CREATE_VOL_COPY, (int)SolbemexSnapIn.ImageIndexes.imgShadowSet, "CreateShadow"));

				// Any shadow scheduling
				if (((SolbemexSnapIn)this.SnapIn).m_bSchedulerPresent && !this.m_volume.IsSnapShotVolume)
				{
					this.ActionsPaneItems.Add(new ActionSeparator());
					this.ActionsPaneItems.Add(new Action(ValvoRa.Properties.Resources.ACT_CREATE_SCHED, ValvoRa.Properties.Resources.DESC_CREATE_SCHED, (int)SolbemexSnapIn.ImageIndexes.imgShadowTask, "ConfigureSchedule"));
				}

				// Unamount/logoff
				this.ActionsPaneItems.Add(new ActionSeparator());
				this.ActionsPaneItems.Add(new Action(ValvoRa.Properties.Resources.ACT_UNMOUNT_LOGOFF, ValvoRa.Properties.Resources.DESC_UNMOUNT_LOGOFF, (int)SolbemexSnapIn.ImageIndexes.imgUnmount, "UnmountLogoff"));
			}

			// Menus specific to the type of the volume (do these only for mounted volumes - i.e. has a VDS Object)
			if (volume.m_vdsId != Guid.Empty && !this.m_volume.IsReplica)
			{
				// It's an iSCSI mounted volume or mounted snapshot on a down-level server or XP10+ snapshot
                this.ActionsPaneItems.Add(new ActionSeparator());

                // Make the volume writable
                if (this.m_volume.m_isReadOnly)
                {
                    this.ActionsPaneItems.Add(new Action(ValvoRa.Properties.Resources.ACT_SET_READ_WRITE, ValvoRa.Properties.Resources.DESC_SET_READ_WRITE, (int)SolbemexSnapIn.ImageIndexes.imgReadWrite, "SetReadWrite"));
                }
			}

			// Finally create any sub-mounts
			CreateChildren(true);
		}

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Get and Set the Data Object of volume that the node encapsulates
		/// </summary>
		/// ------------------------------------------------------------------------
		public override object DataObject
		{
			get { return this.m_volume; }
			set { this.m_volume = (SolbemexVolume) value; }
		}

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Called when Refresh is selected from the context menu or action.
		/// </summary>
		/// ------------------------------------------------------------------------
		protected override void OnRefresh(AsyncStatus status)
		{
			// Ignore next selection event to prevent double updates
			((SolbemexSnapIn)this.SnapIn).m_ignoreNextNodeSelection = true;

			// Refresh and rebuild sub-tree
			CreateChildren(true);

			// Notify the MMC framework to update all containers
			base.OnRefresh(status);
		}

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Called when the underlying data changes.  Allows 
		/// the scope node to update itself. 
		/// </summary>
		/// ------------------------------------------------------------------------
		protected override void OnDataChanged(EventArgs e) 
		{
			// Refresh the UI
            base.OnDataChanged(e);
		}

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Called when an action is selected.
        /// </summary>
        /// ------------------------------------------------------------------------
        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            switch ((string)action.Tag)
            {
                case "CreateShadow":
					ShadowMenuHandler();
					break;
                case "ConfigureSchedule":
					ScheduleMenuHandler();
					break;
                case "SetReadWrite":
					WritableMenuHandler();
					break;
                case "SetReadOnly":
					ReadonlyMenuHandler();
					break;
                case "UnmountLogoff":
					UnmountLogoffMenuHandler();
					break;
				default:
					break;
            }
        }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Recreates all child volume nodes for the given node
		/// </summary>
		/// <param name="forceRepoll">
		/// true to force the node to retrieve data; false otherwise.  If false then 
		/// child nodes will be added to this node in future.  Nodes must implement  
		/// logic to ensure that it suitable child nodes are to be added.
		/// </param>
		/// ------------------------------------------------------------------------
		public override void CreateChildren(bool forceRepoll)
		{
			// All existing children are removed first, so each call rebuilds the sub-tree from the
			// cached mount points and never appends duplicates.
			RemoveChildren();

			foreach (SolbemexVolume volume in this.m_volume.m_mountPoints)
			{
				// A mount point that fails to build is logged and left out, and the rest are still
				// added.
				try
				{
					AddChildNode(new SolbemexVolumeNode(volume));
				}
				catch (Exception ex)
				{
					EqlUtil.DebugMessage("SolbemexVolumeNode.CreateChildren > Exception caught. " + ex);
				}
			}
		}

		protected void ShadowMenuHandler()
		{
			// The collection is keyed by the volume's object ID, the volume name with backslashes
			// and question marks trimmed.
			EqlCollection volume_set =  new EqlCollection(this.m_volume.ObjectId, false); 

			// Add ourselves and all child volumes
			volume_set.AddVolume(this.m_volume);

			// Add component volumes for full backup
			volume_set.AddFullyContainedComponents(true);

			// Run the backup wizard
			SolbemexBackupWizard.CreateShadow(this, volume_set, false);
		}

		protected void ScheduleMenuHandler()
		{
			// Run the task scheulder with the volume
			DialogResult dr = ((SolbemexSnapIn)this.SnapIn).m_scheduler.ShowTaskWizard("", "", this.m_volume.ObjectId, true);

			// Rebuild the tree if required
			if (dr == DialogResult.OK)
			{
				((SolbemexSnapIn)this.SnapIn).ValidateTree();
			}
		}

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Logs off and removes the snapshot, if selected, from the PSA for the volume.
		/// </summary>
		/// ------------------------------------------------------------------------
		protected void UnmountLogoffMenuHandler()
		{
			// Ok do it
			SolbemexWaitDialog wd = null;
			int rc = 0;

			try
			{
				// Log-off works through the device's legacy name, so a volume without one gets
				// only a message.
				if (this.m_volume.m_deviceInfo.LegacyName.Length == 0)
				{
					ShowMessage(ValvoRa.Properties.Resources.MSG_ERR_UNMOUNT_LOG_OFF_LEG, ValvoRa.Properties.Resources.TITLE_ERR_LOGOFF,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				string title = ValvoRa.Properties.Resources.TITLE_UNMOUNT_LOGOFF + this.m_volume.m_mount;

				// Check if it is a iSCSI snapshot, then we can delete the snapshot in the delete box. Tell user to delete
				// individual snapshtos for volume copies.
				bool bIsSnapshot = (this.m_volume.m_volType == EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE);
				SolbemexLogoffDialog logoffDlg = new SolbemexLogoffDialog(title, bIsSnapshot);
				DialogResult dr = this.SnapIn.Console.ShowDialog(logoffDlg);

				if (dr != DialogResult.OK)
				{
					return;
				}

				// Show wait dialog box
				wd = new SolbemexWaitDialog(ValvoRa.Properties.Resources.TITLE_DIAG_UNMOUNT_LOGOFF);
				wd.Operation = ValvoRa.Properties.Resources.MSG_LOG_OFF_ISCSI_VOL + this.m_volume.m_mount;

				// For now always do the legacy version, user has different logoffs of volume copies
				if (logoffDlg.m_bDeleteShadow)
				{
					EqlUtil.DebugMessage("UnmountLogoffMenuHandler > Logging off & deleting snapshot from the PSA for " + this.m_volume.m_deviceInfo.LegacyName);
					rc= EqlRequestor.s_vssBackup.DeleteSnapshotUsingLegacyName(this.m_volume.m_deviceInfo.LegacyName);
				}
				else
				{
					EqlUtil.DebugMessage("UnmountLogoffMenuHandler > Logging off iSCSI initiator from the volume " + this.m_volume.m_mount);
					rc = EqlRequestor.s_vssBackup.doLogoutUsingLegacyName(this.m_volume.m_deviceInfo.LegacyName);
				}

				EqlUtil.DebugMessage("UnmountLogoffMenuHandler > delete snapshot returned. " + rc);
				// The wait dialog closes before any result message so that the message is not
				// hidden behind it.
				wd.Close();

				// Zero is success. After a log-off the cached device info, volumes, shadows and
				// writers are all out of date, so all are marked stale before the tree is rebuilt.
				if (rc == 0)
				{
					EqlUtil.DebugMessage("VolumeNode Unmount & Logoff > Settign device info stale");

					// The devce info for this volume is no longer valid -- mounted with iSCSI target
					SolbemexWMI.s_deviceInfoStale = true;

					// Force updates this is like deleting a snapshot
					EqlRequestor.VolumesStale = true;
					EqlRequestor.ShadowsStale = true;
					EqlRequestor.WritersStale = true;
					((SolbemexSnapIn)this.SnapIn).ValidateTree();
				}
				else
				{
					ShowMessage(ValvoRa.Properties.Resources.MSG_ERR_LOG_OFF + EqlUtil.GetErrorMsg(rc), ValvoRa.Properties.Resources.TITLE_UNMOUNT_LOGOFF,
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				// wd is null when the failure came before the wait dialog was created.
				if (wd != null)
				{
					wd.Close();
				}

				ShowErrorMsg(ValvoRa.Properties.Resources.MSG_ERR_VOL_IN_USE, ex);
			}
		}

		protected void WritableMenuHandler()
		{
			string msg = "";

			// The only applicable volume at this point a mounted snapshot on a down-level server
			if (this.m_volume.m_isMountedSnapshot)
			{
				msg = ValvoRa.Properties.Resources.MSG_BREAK_REMOVE_VOL;
			}
			else
			{
				msg = ValvoRa.Properties.Resources.MSG_SET_VOL_READ_WRITE + this.m_volume.Label + "?";
			}

            if (ShowMessage(msg, ValvoRa.Properties.Resources.TITLE_SET_VOL_READ_WRITE, MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}

 			Cursor.Current = Cursors.WaitCursor;
 
			try
			{
				// Break the mounted snapshot first, if this is one
				if (this.m_volume.m_isMountedSnapshot)
				{
					SolbemexShadow mountedShadow = EqlRequestor.FindShadow(this.m_volume.m_mountedSnapshotSetId, true);
					if (mountedShadow != null)
					{
						mountedShadow.BreakShadow(true);
					}
				}

				// Now set the volume back to noraml
                Guid diskObjId = EqlVdsService.GetVdsDriveGuid(this.m_volume.m_mount);

                if (diskObjId != Guid.Empty)
                {
                    // Set it back to writable and mark the state as off
                    EqlVdsService.MakeVolumeWritable(diskObjId, true);

                    EqlUtil.DebugMessage("SolbemexVolumeNode.WritableMenuHandler > Setting volumes stale");
                    EqlRequestor.VolumesStale = true;
                    EqlRequestor.ShadowsStale = true;
                    EqlRequestor.WritersStale = true;
                    ((SolbemexSnapIn)this.SnapIn).ValidateTree();
                }
                else
                {
                    ShowErrorMsg(ValvoRa.Properties.Resources.MSG_ERR_GET_VOL_VDS_ID + this.m_volume.m_mount);
                }
			}
			catch (Exception ex)
			{
				ShowErrorMsg(ValvoRa.Properties.Resources.MSG_ERR_MOD_VOL_ATTR, ex);
			}
			finally
			{
				// The cursor is restored on every path, including errors.
				Cursor.Current = Cursors.Default;
			}
		}

		protected void ReadonlyMenuHandler()
		{
			string msg = ValvoRa.Properties.Resources.MSG_SET_VOL_READ_ONLY + this.m_volume.Label + "?";
			if (ShowMessage(msg, ValvoRa.Properties.Resources.TITLE_SET_VOL_READ_ONLY, MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			try
			{
                Guid diskObjId = EqlVdsService.GetVdsDriveGuid(this.m_volume.m_mount);

                if (diskObjId != Guid.Empty)
                {
                    EqlVdsService.MakeVolumeWritable(diskObjId, false);
                }
                else
                {
                    ShowErrorMsg(ValvoRa.Properties.Resources.MSG_ERR_GET_VOL_VDS_ID + this.m_volume.m_mount);
                }
            }
			catch (Exception ex)
			{
				ShowErrorMsg(ValvoRa.Properties.Resources.MSG_ERR_MOD_VOL_ATTR, ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				((SolbemexSnapIn)this.SnapIn).ValidateTree();
			}
		}
	}
}
