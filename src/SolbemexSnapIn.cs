/*
 * MMC snap-in entry point that builds the scope tree, loads the shared icon list and owns the task
 * scheduler wrapper. The constructor first looks for a window with the application title. If one
 * exists, it installs a placeholder root and sets a flag that makes the initialization wizard,
 * start-up validation and tree validation return early. Otherwise it publishes itself in
 * EqlSettings, creates the scheduler if it can, and builds the root node. ValidateTree rebuilds
 * only stale branches and then reselects the remembered node through a 300 ms one-shot timer; the
 * message helpers forward to the root node.
 */
using System;
using Microsoft.ManagementConsole;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ValvoRa
{
    [SnapInAbout("ValvoRa.Resource-en.dll",
        ApplicationBaseRelative = true,
        DisplayNameId = 101,
        DescriptionId = 102,
        VendorId = 103,
        VersionId = 104,
        LargeFolderBitmapId = 111,
        SmallFolderBitmapId = 112,
        SmallFolderSelectedBitmapId = 112,
        FolderBitmapsColorMask = 0xFF00)]
    [SnapInLinkedHelpTopicAttribute("hit-user-guide.chm",
        ApplicationBaseRelative = true)]
    [SnapInHelpTopicAttribute("hit-user-guide.chm",
        ApplicationBaseRelative = true)]
    [SnapInSettings("{83BB5B17-3129-4e3d-B6D5-9C4DDA94CDC2}",
        DisplayName = "CyleRia Auto-Snapshot Manager",
        Description = "CyleRia VSS Requestor",
        Vendor = "CyleRia, Inc.")]
    public class SolbemexSnapIn : SnapIn
    {
        /// <summary>
        /// Image indexes (into ICONS) of volume nodes and volume actions.
        /// </summary>
        public enum ImageIndexes
        {
            /// <summary>
            /// Each value is used as a position in SmallImages. That holds only as long as
            /// LoadImages adds one icon per ICONS name and the ICONS values run 0, 1, 2 in the
            /// order Enum.GetNames returns them.
            /// </summary>
            imgShadowSet = (int)ICONS.diamondfolder16,
            imgShadowTask = (int)ICONS.schedule16,
            imgUnmount = (int)ICONS.netdriveoffline16,
            imgReadWrite = (int)ICONS.unlock16,
            imgReadOnly = (int)ICONS.lock16,
            imgBaseVolume = (int)ICONS.solbemex_base_vol,
            imgMountedSnapshot = (int)ICONS.solbemex_snap_pending_imported,
            imgMountedSnapshotDnR = (int)ICONS.drive_snap_imp32,
        }

        /// <summary>
        /// Stays null when the scheduler constructor throws; check m_bSchedulerPresent before using
        /// it.
        /// </summary>
        public EqlScheduler m_scheduler = null;
        public SolbemexFormView m_activeView = null;
        /// <summary>
        /// Set to true by ValidateTree before it rebuilds branches; this class never clears it.
        /// </summary>
        public bool m_ignoreNextNodeSelection = false;
        
        // Deterimes if the EqlScheduler is supported (win 2003 sp1+ only)
        public bool m_bSchedulerPresent = true;
        /// <summary>
        /// True when another window with the application title was found;
        /// OnShowInitializationWizard, OnInitialize and ValidateTree then return early.
        /// </summary>
        private bool m_bDuplicateInstance = false;

        /// <summary>
        /// Object ID that SelectNodeTimer searches the tree for; null or empty means nothing is
        /// reselected.
        /// </summary>
        public string m_selectedNodeObjectID = "";

        /// <summary>
        /// Used as a one-shot delay: SelectNodeTimer stops it on its first tick.
        /// </summary>
        private Timer m_selectTimer = new Timer();

        public SolbemexSnapIn()
        {
            EqlUtil.DebugMessage("SolbemexSnapIn > Started");

            // Determine if the Snap-in instance has already been
            // launched in another MMC process.
            try
            {
                // A non-zero handle for a window with the application title is taken as a running
                // instance.
                IntPtr hWindow = SolbemexStorageApi.FindWindow(null, Properties.Resources.TITLE_APPLICATION);
                if (hWindow != null
                    && !hWindow.Equals(IntPtr.Zero))
                {
                    EqlUtil.DebugMessage("SolbemexSnapIn > another instance is already running.");
                    m_bDuplicateInstance = true;
                    // Icons are still loaded for the placeholder root, while the return skips
                    // EqlSettings registration, the scheduler and the select timer setup.
                    LoadImages();
                    SolbemexScopeNode rootNode = new SolbemexDuplicateInstance();
                    this.RootNode = rootNode;
                    return;
                }
            }
            catch (Exception e)
            {
                // If the lookup throws, the constructor carries on as a normal instance.
                EqlUtil.DebugMessage("SolbemexSnapIn > Exception caught. " + e);
            }

            // Published before LoadImages runs and before the root node is created.
            EqlSettings.s_snapIn = this;

            LoadImages();

            try
            {
                // Any exception leaves m_scheduler null and turns scheduling off for the rest of
                // the session, so ValidateTree and the schedule helpers skip it.
                m_scheduler = new EqlScheduler(this);
            }
            catch 
            {
                m_bSchedulerPresent = false;
            }
            EqlRootNode rootnode = new EqlRootNode();
            this.RootNode = rootnode;

            // Ticks 300 ms after Start; the handler stops the timer, so each Start gives exactly
            // one selection attempt.
            m_selectTimer.Tick += new EventHandler(SelectNodeTimer);
            m_selectTimer.Interval = 300; // milliseconds                                    
        }

        protected override bool OnShowInitializationWizard()
        {
            // A duplicate instance returns false and shows no property sheet; otherwise the root
            // node's sheet is opened and true is returned.
            if (m_bDuplicateInstance)
            {
                return false;
            }
            RootNode.ShowPropertySheet(Properties.Resources.PARAM_PROPERTIES);
            return true;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize ();

            if (m_bDuplicateInstance)
            {
                return;
            }
            // Validation on start defaults to on: a missing value reads as 1, and only a stored 0
            // turns it off. The key is closed at the end of the method.
            RegistryKey regSetting = Registry.LocalMachine.OpenSubKey(Properties.InternalResources.REG_SETTING);

            // Check to see if we should verify on start
            if ((Int32)regSetting.GetValue(Properties.InternalResources.REG_SETTING_VALIDATE_START, 1) != 0)
            {
                // User wants to validate on-start, but is there anything to validate?
                EqlRootNode rootNode = (EqlRootNode)this.RootNode;
                // With no shadow children there is nothing to validate, so the user is not asked.
                if (rootNode.m_shadowsNode.Children.Count > 0)
                {
                    // ask if they want to proceed with validation
                    if (ShowMessage(Properties.Resources.MSG_START_VERIFY,
                        Properties.Resources.TITLE_APPLICATION,
                        System.Windows.Forms.MessageBoxButtons.YesNo)
                        == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The wait cursor covers the shadow listing; the finally block restores
                        // it.
                        Cursor.Current = Cursors.WaitCursor; // wait before doing shadow list...
                        try
                        {
                            rootNode.m_shadowsNode.CreateChildren(false, true, true);
                        }
                        catch (Exception e)
                        {
                            // A failed listing is only logged; the finally block still validates
                            // the tree and records the time.
                            EqlUtil.DebugMessage("ValidateMenuHandler > Exception Caught. " + e.ToString());
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                            ValidateTree();

                            RegistryKey asmConfig = Registry.LocalMachine.CreateSubKey(Properties.InternalResources.REG_ASM);
                            // Written on every confirmed validation, even when the listing threw;
                            // the text is the current culture's short date and short time joined
                            // by a space.
                            asmConfig.SetValue(Properties.InternalResources.REG_LAST_VALID, DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                            asmConfig.Close();
                        }
                    }
                }
            }

            regSetting.Close();
        }

		/// <summary>
		/// Loads one icon per ICONS name from an embedded resource named
		/// "ValvoRa.images.&lt;name&gt;.ico", in Enum.GetNames order. The first failure, such as a
		/// missing resource, ends the loop and is logged, so later icons are never added and their
		/// indexes are missing.
		/// </summary>
		private void LoadImages()
		{
            try
            {
                string[] iconNames = Enum.GetNames(typeof(ICONS));
                Assembly assembly = Assembly.GetExecutingAssembly();
                string[] resources = assembly.GetManifestResourceNames();

                foreach (string iconName in iconNames)
                {
                    // The stream is disposed after the Icon is built from it.
                    using (Stream s = assembly.GetManifestResourceStream("ValvoRa.images." + iconName + ".ico"))
                    {
                        Icon icon = new Icon(s);
                        this.SmallImages.Add(icon);
                    }
                }
            }
            catch (Exception ce)
            {
                EqlUtil.DebugMessage("LoadImages > Exception Caught." + ce.ToString());
            }
		}

        /// <summary>
        /// Rebuilds volumes, writers, shadows, collections and schedules in that order, each only
        /// when its stale flag is set, while a five-step progress dialog is shown. Afterwards it
        /// asks for the remembered node to be reselected.
        /// </summary>
        public void ValidateTree()
        {
            // No tree validating for duplicate instance node.
            if (m_bDuplicateInstance)
            {
                return;
            }

            SolbemexWaitDialog waitDlg = new SolbemexWaitDialog(
                    Properties.Resources.TITLE_APPLICATION,
                    Properties.Resources.MSG_UPDATING_CHILDREN, 5);

            EqlUtil.DebugMessage("SolbemexSnapIn.ValidateTree > Called.");

            // Why don't we call EqlRequestor.ClearStaleFlags() in the beginning of this function?
            // sadly, we cannot, because already-in-progress refreshes (asynch UI processing) might be
            // delayed and their staleness needs to be persisted for next-time-around. This is the best
            // approach for now -- most of the time, it will do the correct thing and update the UI right away.

            bool writersStale = EqlRequestor.WritersStale;
            // The four requestor flags are read up front, so rebuilding one branch cannot change
            // whether another is rebuilt; the scheduler flag is read only when its turn comes.
            bool volumesStale = EqlRequestor.VolumesStale;
            bool shadowsStale = EqlRequestor.ShadowsStale;
            bool collectionsStale = EqlRequestor.CollectionsStale;
            // Set before the rebuilds start and left set when the method ends.
            m_ignoreNextNodeSelection = true;
            EqlRootNode rootNode = (EqlRootNode)this.RootNode;

            // Progress steps 1 to 5 each come before one branch check, matching the 5 given to the
            // dialog.
            waitDlg.UpdateProgress(1, Properties.Resources.MSG_REFRESH_1);
            if (volumesStale)
            {
                rootNode.m_volumesNode.CreateChildren(true);
            }
            waitDlg.UpdateProgress(2, Properties.Resources.MSG_REFRESH_2);
            if (writersStale)
            {
                rootNode.m_writersNode.CreateChildren(true);
            }
            waitDlg.UpdateProgress(3, Properties.Resources.MSG_REFRESH_3);
            if (shadowsStale)
            {
                rootNode.m_shadowsNode.CreateChildren(true);
            }
            waitDlg.UpdateProgress(4, Properties.Resources.MSG_REFRESH_4);
            if (collectionsStale)
            {
                rootNode.m_collectionsNode.CreateChildren(true); 
            }
            waitDlg.UpdateProgress(5, Properties.Resources.MSG_REFRESH_5);
            // The presence check comes first, so m_scheduler is not touched when its construction
            // failed.
            if( m_bSchedulerPresent && m_scheduler.TasksStale)
            {
                rootNode.m_schedulesNode.CreateChildren(true);
            }
            waitDlg.Close();

            // Selection runs on a later timer tick, no sooner than 300 ms after this call.
            SelectPreviouslySelectedNode();
        }

        public void SelectPreviouslySelectedNode()
        {
            m_selectTimer.Start();
        }
        /// <summary>
        /// Runs once per Start: it stops the timer and needs an active view and a non-empty object
        /// ID. It then searches the tree from the root and selects the match if there is one. Every
        /// outcome, including an exception, is only logged.
        /// </summary>
        private void SelectNodeTimer(Object sender, EventArgs e)
        {
            try
            {
                EqlUtil.DebugMessage("SelectNodeTimer > called.");
                m_selectTimer.Stop();

                if (m_activeView == null)
                {
                    EqlUtil.DebugMessage("SelectNodeTimer > active view is null");
                    return;
                }

                if (m_selectedNodeObjectID != null
                    && m_selectedNodeObjectID.Length > 0)
                {
                    // We know this snapin will always have RootNode as SolbemexScopeNode.
                    SolbemexScopeNode rootNode = (SolbemexScopeNode)this.RootNode;

                    EqlUtil.DebugMessage("SelectNodeTimer > looking for " + m_selectedNodeObjectID);
                    SolbemexScopeNode toFind = rootNode.FindMatchingNodeRecursive(rootNode, m_selectedNodeObjectID);
                    if (toFind != null)
                    {
                        EqlUtil.DebugMessage("SelectNodeTimer > Found matchine node, selecting it.");
                        m_activeView.SelectScopeNode(toFind);
                    }
                    else
                    {
                        EqlUtil.DebugMessage("SelectNodeTimer > Matchine node not found");
                    }
                }
                else
                {
                    EqlUtil.DebugMessage("SelectNodeTimer > selected node is null");
                }
            }
            catch (Exception ce)
            {
                EqlUtil.DebugMessage("SelectNodeTimer > Exception caught. " + ce);
            }
            finally
            {
                EqlUtil.DebugMessage("SelectNodeTimer > Done.");
            }
        }

        public string GetScheduleNameFromScheduleID(string scheduleID)
        {
            // Without a scheduler no lookup is made and an empty name is returned.
            if (!m_bSchedulerPresent)
            {
                return "";
            }
            return ((EqlRootNode)this.RootNode).GetScheduleNameFromScheduleID(scheduleID);
        }

        public bool DeleteScheduleUsingObjectID(string ObjectID)
        {
            // Without a scheduler nothing is deleted and false is returned.
            if (!m_bSchedulerPresent)
            {
                return false;
            }
            return ((EqlRootNode)this.RootNode).DeleteScheduleUsingObjectID(ObjectID);
        }

        /// <summary>
        /// These overloads only forward to the root node, cast to EqlRootNode, and return its
        /// results.
        /// </summary>
        public void ShowMessage(string message)
        {
            ((EqlRootNode)this.RootNode).ShowMessage(message);
        }

        public void ShowMessage(string message, string caption)
        {
            ((EqlRootNode)this.RootNode).ShowMessage(message, caption);
        }
        public System.Windows.Forms.DialogResult ShowMessage(
            string message,
            string caption,
            System.Windows.Forms.MessageBoxButtons buttons)
        {
            return ((EqlRootNode)this.RootNode).ShowMessage(message, caption, buttons);
        }

        public System.Windows.Forms.DialogResult ShowMessage(
            string message,
            string caption,
            System.Windows.Forms.MessageBoxButtons buttons,
            System.Windows.Forms.MessageBoxIcon icon)
        {
            return ((EqlRootNode)this.RootNode).ShowMessage(message, caption, buttons, icon);
        }

        public void ShowErrorMsg(string msg)
        {
            ((EqlRootNode)this.RootNode).ShowErrorMsg(msg);
        }

        public void ShowErrorMsg(Exception ex)
        {
            ((EqlRootNode)this.RootNode).ShowErrorMsg(ex);
        }

        public void ShowErrorMsg(string text, Exception ex)
        {
            ((EqlRootNode)this.RootNode).ShowErrorMsg(text, ex);
        }
    }
}
