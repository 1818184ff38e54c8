/*
 * Keeps the console's list of backup copies in sync with the requestor's shadow list: each
 * compatible shadow becomes an EqlShadowNode grouped under a SolbemexMasterNode keyed by its
 * object id, while shadows that fail validation are grouped under special master nodes whose id is
 * the broken or unknown resource name. Full rebuilds go through CreateChildren, which empties the
 * tree with RemoveChildren and re-adds nodes with AddShadowNode. A three-second timer polls a
 * registry flag set by other clients and, when it is set, runs the incremental AddRemoveChildren
 * instead of a rebuild. The import and validate actions both end by asking the snap-in to validate
 * the tree, since the node set under it may have changed.
 */
using System;
using System.Collections;
using System.IO;

using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.ManagementConsole;

using ValvoRa.Properties;
using Microsoft.Win32;
using System.Diagnostics;

namespace ValvoRa
{
    /// <summary>
    /// Scope node for the copy list; its direct children are all expected to be SolbemexMasterNode
    /// instances, because FindMasterNode and RemoveChildren cast every child to that type.
    /// </summary>
    public class SolbemexShadowListNode : SolbemexScopeNode
    {
        /// <summary>
        /// Windows Forms timer, so its Tick handler runs on the UI thread and can touch nodes
        /// directly; it is started at the end of the constructor and is never stopped here.
        /// </summary>
        private System.Windows.Forms.Timer m_timer;
 
        public SolbemexShadowListNode()
        {
            // The timer object is created first, but its handler is attached only after the
            // initial CreateChildren call, so no poll can overlap the first build.
            m_timer = new System.Windows.Forms.Timer();

            DisplayName = Resources.TITLE_COPY_LIST;
            // The node id is the root label and the display name joined by a dot, for example
            // "Root.Copies" if those were the two strings.
            NodeID = InternalResources.LBL_ROOT + "." + DisplayName;
            ImageIndex = SelectedImageIndex = (int)ICONS.cabinet16;
            HelpTopic = InternalResources.LINK_COPY_HELP;

            // Add custom item in the actions pane.
            ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(
                Resources.ACT_IMPORT_COPY, 
                Resources.DESC_IMPORT_COPY, 
                (int)ICONS.import16, 
                "ImportShadow"));
            
            // The tags "ImportShadow" and "Validate" given to the two actions must match the case
            // labels in OnAction exactly, or the click is silently ignored.
            ActionsPaneItems.Add(new Microsoft.ManagementConsole.ActionSeparator());

            // Action to verify all backups are valid
            ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(
                Resources.ACT_VALIDATE_BCKP,
                Resources.DESC_VALIDATE_BCKP,
                (int)ICONS.refresh16,
                "Validate"));

            // specify allowed standard verbs
            EnabledStandardVerbs |= StandardVerbs.Refresh;

            // Add a list view description for result pane.
            AddView(Resources.LBL_VIEW_COPY_LIST, typeof(SolbemexShadowListView));
            // Builds the initial list during construction with a forced repoll, so the node is
            // populated before it is first shown.
            CreateChildren(true);

            // Start a timer that checks whether shadow copies got added or removed
            // because of actions taken by the scheduling service
            m_timer.Tick += new EventHandler(this.timer_Tick);
            // 3000 ms, so the registry notification flag is checked every three seconds.
            m_timer.Interval = 3000;
            m_timer.Start();
        }

        protected override void OnAction(Microsoft.ManagementConsole.Action action,
                                            AsyncStatus status)
        {
            // Dispatches on the string tag given when the action was added; an unknown tag falls
            // through and does nothing.
            switch ((string)action.Tag)
            {
                case "ImportShadow":
                    ImportMenuHandler();
                    break;

                case "Validate":
                    ValidateMenuHandler();
                    break;
            }
        }
      
        /// <summary>
        /// Does the same work as CreateChildren(true): if a broken or unknown group is already
        /// present, the rebuild validates every shadow again so those groups are recomputed instead
        /// of every copy landing back in its normal group.
        /// </summary>
        protected override void OnRefresh(Microsoft.ManagementConsole.AsyncStatus status)
        {
            SolbemexMasterNode brokenNode = FindMasterNode(Resources.NODE_BROKEN);
            SolbemexMasterNode unknownNode = FindMasterNode( Resources.NODE_UNKNOWN);

            ((SolbemexSnapIn) SnapIn).m_ignoreNextNodeSelection = true;

            // Validation is chosen only when an earlier validation left a broken or unknown group
            // behind; otherwise the cheaper rebuild without validation runs.
            if (brokenNode != null || unknownNode != null)
            {
                CreateChildren(true, true, false);
            }
            else
            {
                CreateChildren(true, false, false);
            }

            // The base handler runs only after the rebuild has finished.
            base.OnRefresh(status);
        }

        /// <summary>
        /// Lets the user pick a backup document and copies it into the default backup folder under
        /// the shadow's object id, as either a .bcd or an .imported file.
        /// </summary>
        protected void ImportMenuHandler()
        {
            // Prompt user to locate backup file to import.
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = InternalResources.PARAM_BCKP_FILTER;
            dlg.Title = Resources.TITLE_BACKP_FILTER;
            dlg.InitialDirectory = EqlSettings.s_backupDocumentFolder;

            // Every path through the body ends in break except a caught exception, so the file
            // dialog is shown again only after an import attempt throws; a cancel ends the loop.
            while( dlg.ShowDialog() == DialogResult.OK)
            { 
                // The wait cursor is reset in the finally block, which also runs on each break.
                Cursor.Current = Cursors.WaitCursor; 

                try
                {
                    // The shadow is built from the chosen file with no first argument; its object
                    // id, snapshot set id and document path come from that file.
                    SolbemexShadow shadow = new SolbemexShadow( 
                                                null,
                                                dlg.FileName);

                    // Documents from an incompatible writer or version are refused with a message
                    // before anything is copied.
                    if (EqlUtil.IsSnapshotCompatible(shadow))
                    {
                     
                        // make sure document is a valid
                        Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS status = 0;
                        // A document the snapshot API reports as invalid stops the import; status
                        // is filled in by the call but not read here.
                        if (shadow.IsInvalidSnapshot(ref status))
                        {   
                           ShowMessage(Resources.MSG_ERR_INVALID_ATTACH,
                                       Resources.TITLE_ERR_INVALID_ATTACH,
                                       MessageBoxButtons.OK, 
                                       MessageBoxIcon.Hand);
                            break;
                        }

                        // Check overwrite.
                        // copy backup document to default backup location
                        string destFolderPath = EqlSettings.s_backupDocumentFolder + "\\" + shadow.m_objectId;

                        // folder the selected document was taken from
                        int offset = shadow.m_documentPath.LastIndexOf(Path.DirectorySeparatorChar);
                        // The directory of the chosen file, for example "C:\b\X" for
                        // "C:\b\X\S.bcd"; compared below with the destination to detect a document
                        // that already lives in the backup folder.
                        string installPath = shadow.m_documentPath.Substring(0, offset);

                        // Asks before overwriting when a .bcd already exists for this snapshot
                        // set, or when an .imported exists and the source is not the destination
                        // folder itself; answering anything but Yes ends the import with nothing
                        // copied.
                        if (File.Exists(destFolderPath + "\\" + shadow.m_snapshotSetId.ToString() + ".bcd") || 
                            (File.Exists(destFolderPath + "\\" + shadow.m_snapshotSetId.ToString() + ".imported") &&
                            !(destFolderPath.Equals(installPath))))
                        {
                            if (ShowMessage(Resources.MSG_OVERWRITE_IMPORT,
                                Resources.TITLE_IMPORT_COPY_DETECTED,
                                MessageBoxButtons.YesNo)!=DialogResult.Yes)
                                break;
                        }

                        // copy the backup document at the import location
                        if (!Directory.Exists(destFolderPath)) Directory.CreateDirectory(destFolderPath);
                        // We cant overwrite the document because if that was the one users are using to attach by ppoints to it cleanup function will remove them
                        // So we need to create an imported file and all clients will refer a newly created imported file if its present
                        if (File.Exists(destFolderPath + "\\" + shadow.m_snapshotSetId.ToString() + ".imported") ||
                            File.Exists(destFolderPath + "\\" + shadow.m_snapshotSetId.ToString() + ".bcd"))
                            File.Copy(shadow.m_documentPath, destFolderPath + "\\" + shadow.m_snapshotSetId.ToString() + ".imported", true);
                        else
                            File.Copy(shadow.m_documentPath, destFolderPath + "\\" + shadow.m_snapshotSetId.ToString() + ".bcd", true);
                        // One successful copy ends the loop. Example: the first import of set S
                        // into an empty folder writes S.bcd; importing S again finds S.bcd and
                        // writes S.imported, overwriting any earlier S.imported.
                        break;
                    }
                    else
                    {
                        // Incompatible document: logged, reported to the user and the loop ends.
                        EqlUtil.DebugMessage("AttachExternalCopy > Cannot attach the requested backup document due to an invalid format (Created by an unsupported writer) or incompatible version");

                        ShowMessage(Resources.MSG_ATTACH_INVALID_DOC,
                                    Resources.TITLE_APPLICATION,
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Exclamation);
                        // Ends the loop after the incompatibility message, so the dialog is not
                        // reopened.
                        break;
                    }
                }
                catch (System.Exception exception)
                {
                    // The error is shown and the loop continues, reopening the file dialog.
                    ShowErrorMsg(
                        Resources.MSG_ERR_IMPORT_COPY,
                        exception);
                }
                finally
                {
                    // tell all clien apps (e.g., scheduling svc) to refresh the list of shadows
                 
                    EqlRequestor.ShadowsStale = true;
                    ((SolbemexSnapIn)SnapIn).ValidateTree();
                    // Runs after every attempt, successful or not: the shadow list is marked stale
                    // for other clients and the tree is revalidated before the cursor is restored.
                    Cursor.Current = Cursors.Default; 
                } 
            }
        }

        /// <summary>
        /// Rebuilds the whole list with validation and a summary message, then stores the time of
        /// the last validation in the registry.
        /// </summary>
        protected void ValidateMenuHandler()
        {
            // Wait cursor for the duration of the rebuild; the finally block of the non-empty
            // branch restores it.
            Cursor.Current = Cursors.WaitCursor; 

            // With no master nodes there is nothing to validate, so only a message is shown.
            if (Children.Count == 0)
            {
                ShowMessage(Resources.MSG_VALIDATE_NO_BCKPS);
            }
            else
            {   
                // Errors from the rebuild are only logged; the finally block still revalidates the
                // tree and records the timestamp.
                try
                {
                    // Now re-create the children,
                    // validating the shadow copies as the children get created
                    CreateChildren(false, true, true);
                }
                catch (System.Exception e)
                {
                    EqlUtil.DebugMessage("ValidateMenuHandler > Exception Caught. " + e.ToString());   
                }
                finally
                {
                    // Runs even after an exception, so the registry time below is written whether
                    // or not validation completed.
                    Cursor.Current = Cursors.Default; 

                    // now reselect the appropriate shadow node, since something might have changed...
                    ((SolbemexSnapIn)SnapIn).ValidateTree();

                    // CreateSubKey opens the key, creating it when missing; under LocalMachine
                    // this needs write access to that hive.
                    RegistryKey key  = Registry.LocalMachine.CreateSubKey(InternalResources.REG_ASM);
                    // Short date and short time joined by a space, in the current culture's
                    // formats.
                    key.SetValue(InternalResources.REG_LAST_VALID, DateTime.Now.ToShortDateString() +  " " + DateTime.Now.ToShortTimeString());
                    key.Close();

                    // Raises the data-changed notification after the timestamp is stored.
                    OnDataChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Completely rebuild the shadow list tree
        /// </summary>
        public override void CreateChildren(bool forceRepoll)
        {
            // Same choice as OnRefresh: any existing broken or unknown group makes the rebuild
            // validate again, with no summary message.
            SolbemexMasterNode brokenNode = FindMasterNode(Resources.NODE_BROKEN);
            SolbemexMasterNode unknownNode = FindMasterNode(Resources.NODE_UNKNOWN); 

            // Both lookups compare against the resource names that AddShadowNode uses as the ids
            // of the special groups.
            if (brokenNode != null || unknownNode != null)
            {    
                CreateChildren(forceRepoll, true, false);
            }
            else
            {
                CreateChildren(forceRepoll, false, false);
            }
        }

        /// <summary>
        /// Full rebuild: forceRepoll marks the requestor's list stale first, bValidate checks each
        /// shadow and shows a progress dialog, and bShowValidationMsg, used only together with
        /// bValidate, ends with a summary the user must dismiss.
        /// </summary>
        public void CreateChildren(bool forceRepoll, bool bValidate, bool bShowValidationMsg)
        {
            EqlUtil.DebugMessage("ShadowListNode.CreateChildren > forceRepoll = " + ((forceRepoll)? "true":"false"));

            // Created only when bValidate is true; closed in the finally block on every exit.
            SolbemexWaitDialog dlg = null;

            try
            {
                // Setting ShadowsStale before reading Shadows makes the following read fetch a
                // fresh list.
                if (forceRepoll)
                {
                    // tell all clien apps (e.g., scheduling svc) to refresh the list of shadows
                    EqlRequestor.ShadowsStale = true;
                }

                if (bValidate)
                {
                    // Create and show a work-in-progress dialog
                    dlg = new SolbemexWaitDialog(
                        Resources.TITLE_VERIFY_BCKP,
                        Resources.MSG_READ_BCKP);
                }

                // Read once; the progress total, loop and counts below all use this snapshot of
                // the list.
                ArrayList aShadows = EqlRequestor.Shadows;

                if (bValidate)
                {
                    // The progress total equals the number of shadows, and i below counts from 1
                    // to that total.
                    dlg.TotalWork=aShadows.Count;
                }

                // Every existing node is removed before the list is rebuilt; nodes are not reused.
                RemoveChildren();          
                System.GC.Collect();

                // regenerate node for each shadow copy
                long i = 0, obsolete_docs=0;
                string obsolete_documents_path = "";
                // Each compatible shadow is added; incompatible ones are only counted and logged.
                foreach (SolbemexShadow shadow in aShadows)
                {
                    i++;
                    
                    if (bValidate)
                    {
                        // Progress text is built from i and the total, for example item 3 of 10.
                        dlg.UpdateProgress(Convert.ToInt32(i), 
                            Resources.MSG_PROCESS_BCKP + 
                            i + 
                            Resources.MSG_PROCESS_BCKP_MID + 
                            aShadows.Count);
                    }

                    if (EqlUtil.IsSnapshotCompatible(shadow))
                    {
                        AddShadowNode(shadow, bValidate);
                    }
                    else
                    {
                        // Only the first four incompatible paths go into the event text: the count
                        // is incremented before the check, so counts 1 to 4 pass and the fifth and
                        // later are only written to the debug log.
                        obsolete_docs++;
                        if ( obsolete_docs < 5)
                        {
                        obsolete_documents_path+="\r\n\r\n";
                        obsolete_documents_path+=shadow.m_documentPath ;
                        }
                        EqlUtil.DebugMessage("Old version of smart copy ignored. " + shadow.m_documentPath);
                    }
                }
                // The warning goes to the event log at most once while the static reported flag
                // stays true, no matter how many rebuilds find old documents.
                if (obsolete_docs > 0 && !EqlSettings.s_old_docs_reported_in_event_log)
                {
                    string description=Resources.MSG_OLD_DOCS_IGNORED + obsolete_documents_path;
                    EqlUtil.LogEvent(description,
                        EventLogEntryType.Warning, EqlSettings.EVENT_ID_OLD_DOCS_IGNORED);
                    EqlSettings.s_old_docs_reported_in_event_log = true;
                }

                // The summary is built only when validation ran and the caller asked for it.
                if (bValidate)
                {
                    if (bShowValidationMsg)
                    {
                        // The broken part: the count of shadows in the broken group, or the
                        // success text when that group exists but is empty; if there is no broken
                        // group, nothing is added for it.
                        SolbemexMasterNode node = FindMasterNode(Resources.NODE_BROKEN);
                        long nDamaged = 0;

                        string sResult = Resources.MSG_VERIFY_COMP_SUCC;

                        if (node != null)
                        {
                            nDamaged = node.Children.Count;

                            if (nDamaged > 0)
                            {
                                // For example, two damaged shadows append the count text, 2, the
                                // middle text and the broken group's name.
                                sResult = sResult + Resources.MSG_BROKEN_COUNT + nDamaged + Resources.MSG_BROKEN_COUNT_MID + Resources.NODE_BROKEN;
                            }
                            else
                            {
                                sResult = string.Concat(sResult, Resources.MSG_VERIFY_SUCC);
                            }
                        }

                        // The unknown part is checked separately, so the summary can contain a
                        // success text from each of the two checks.
                        node = FindMasterNode(Resources.NODE_UNKNOWN);

                        // A non-empty unknown group appends its count and name; a missing or empty
                        // group appends the success text.
                        if (node != null && node.Children.Count > 0)
                        {                          
                            sResult = sResult + Resources.MSG_BROKEN_COUNT + node.Children.Count + Resources.MSG_UNKNOWN_COUNT + Resources.NODE_UNKNOWN;
                        }
                        else
                        {
                            sResult = String.Concat(sResult, Resources.MSG_VERIFY_SUCC);
                        }

                        // The summary replaces the operation text in the progress dialog, which
                        // then waits for the user before the finally block closes it.
                        dlg.Operation = sResult;
                        dlg.WaitForUser();
                    }
                }

                // Clears the notification flag after the rebuild, so the timer does not trigger
                // another update for changes this rebuild already picked up.
                EqlRequestor.SetNotifyRegistryKey(false);
                OnDataChanged(new EventArgs());          
            }
            catch (System.Exception e)
            {
                // Failures are logged; the message box is skipped when the scheduler launched the
                // process, so no dialog blocks an unattended run.
                EqlUtil.DebugMessage("SolbemexShadowListNode.CreateChildren > Could not retrieve list of shadow copies. " + e);
                if (!EqlRequestor.s_launchedByScheduler)
                {
                    MessageBox.Show(Resources.MSG_ERR_GET_COPY_LIST + e,
                        Resources.TITLE_APPLICATION, 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);    
                }
            }
    
            finally
            {
                // The dialog exists only when bValidate was set, hence the null check.
                if (dlg != null)
                {
                    dlg.Close();
                }
            }                        
        }

        /// <summary>
        /// Check if an existing list of solbemex shadows contains a specific shadow (using the document path as reference)
        /// </summary>
        public bool ChildExists(SolbemexShadow child)
        {                      
            // Matches by document path within the group named by the shadow's object id.
            if (child == null)
            {
                return false;
            }

            // A shadow without a document path counts as present exactly when it is imported, so
            // such imported shadows are never added by AddRemoveChildren and others with no path
            // are always treated as new.
            if (child.m_documentPath==null)
            {
                if (child.Imported)
                    return true;
                else return false;
            }

            // Only the group for this object id is searched; a shadow that sits in the broken or
            // unknown group is not found here.
            SolbemexMasterNode masterNode = this.FindMasterNode(child.m_objectId);

            if (masterNode == null)
            {
                return false;
            }

            foreach (EqlShadowNode shadow in masterNode.Children)
            {
                // Both paths are checked for null before an ordinal, case-sensitive string
                // comparison.
                if (child.m_documentPath!=null && shadow.m_shadow.m_documentPath!=null && child.m_documentPath.Equals(shadow.m_shadow.m_documentPath))
                {
                    return true;
                }
            }              

            return false;
        }


        /// <summary>
        /// Incremental update run by the timer: adds compatible shadows that are missing from the
        /// tree and removes nodes whose document file no longer exists, without rebuilding the
        /// tree.
        /// </summary>
        public void AddRemoveChildren()
        {
            try
            {
                // tell all client apps (e.g., scheduling svc) to refresh the list of shadows
                EqlRequestor.ShadowsStale = true;
                // ShadowsStale was just set, so this read returns a refreshed list.
                ArrayList shadows = EqlRequestor.Shadows;

                foreach (SolbemexShadow shadow in shadows)
                {
                    // ChildExists is checked before compatibility, so already present shadows are
                    // skipped without another compatibility check.
                    if (!ChildExists(shadow) && EqlUtil.IsSnapshotCompatible(shadow))
                    {
                        EqlUtil.DebugMessage("AddRemoveChildren >  Adding Shadow " + shadow.Name); 
                        // No validation here; new shadows always go into their object id group.
                        AddShadowNode(shadow, false);
                    }
                }

                // Removal only changes each master's own children, so iterating the top-level
                // Children is not disturbed.
                foreach (SolbemexMasterNode master in Children)
                {
                    // The count is captured first and j indexes the current list: a removal shifts
                    // later nodes down, so j advances only when a node is kept. Example: three
                    // nodes with the middle file gone: k=0 keeps it (j=1), k=1 removes the node at
                    // 1 (j stays 1), k=2 keeps the former third node now at 1 (j=2).
                    int nCount = master.Children.Count;

                    int j=0;

                    for (int k = 0; k < nCount; k++)
                    {
                        EqlShadowNode node = (EqlShadowNode)master.Children[j];
                        // Nodes with no document path are always kept.
                        if (node.m_shadow.m_documentPath != null && !File.Exists(node.m_shadow.m_documentPath))
                        {
                            EqlUtil.DebugMessage("AddRemoveChildren >  Removing Shadow " + node.DisplayName); 
                            node.RemoveView();
                            master.Children.Remove(node);
                            // The master view is refreshed after each removal.
                            master.RefreshView();
                        }
                        else j++;
                    } 
                }

                // Marked fresh again once the tree matches the list just read.
                EqlRequestor.ShadowsStale = false;

                //write and reset the notify key to false
                EqlRequestor.SetNotifyRegistryKey(false);

                // Raises the data-changed notification after the flag is cleared.
                OnDataChanged(new EventArgs());
            }
            catch (System.Exception e)
            {
                // As in CreateChildren, no message box is shown when the scheduler launched the
                // process.
                EqlUtil.DebugMessage("AddRemoveChildren > Could not retrieve list of shadow copies. " + e);

                if (!EqlRequestor.s_launchedByScheduler)
                {
                    MessageBox.Show(Resources.MSG_ERR_GET_COPY_LIST + e,
                        Resources.TITLE_APPLICATION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Remove all children 
        /// </summary>
        public override void RemoveChildren()
        {
            // Any exception is logged and ends the removal, possibly leaving some nodes in place.
            try
            { 
                // Count is captured first and index 0 is always taken, because each removal shifts
                // the remaining children down.
                int nChildCount = Children.Count;

                for (int i = 0; i < nChildCount; i++)
                {
                    // The cast happens before the type check, so a child of another type throws
                    // and ends the loop through the catch block.
                    SolbemexMasterNode masterNode = (SolbemexMasterNode)Children[0];
                    // Only an exact SolbemexMasterNode, not a subclass, has its shadow nodes
                    // removed one by one before it is removed itself.
                    if (masterNode != null && masterNode.GetType() == typeof(SolbemexMasterNode))
                    {
                        // Remove all master child nodes first
                        EqlUtil.DebugMessage("Removing children of master node " + masterNode.DisplayName); 
                        int nMasterChildCount = masterNode.Children.Count;

                        for (int j = 0; j < nMasterChildCount; j++)
                        {
                            // Same pattern one level down: index 0 each time, with the child count
                            // captured beforehand.
                            EqlShadowNode shadowNode = (EqlShadowNode)masterNode.Children[0];
                            if (shadowNode != null && shadowNode.GetType() == typeof(EqlShadowNode))
                            {
                                // The node's view is removed before the node is detached from its
                                // master.
                                shadowNode.RemoveView();
                                masterNode.Children.Remove(shadowNode);   
                            }
                        }
                    }

                    // A child that is not exactly a SolbemexMasterNode is still removed, only
                    // without emptying its children first.
                    masterNode.RemoveView();
                    // Each child's view is removed before the child is detached from this node.
                    Children.Remove(masterNode);
                }
            }
            catch (System.Exception e) 
            {
                EqlUtil.DebugMessage("RemoveChildren > Exception caught. " + e);
            }
        }

        /// <summary>
        /// Places one shadow in the tree: with bValidate, an invalid snapshot goes to the unknown
        /// group when the returned status is 0 and to the broken group otherwise; all other shadows
        /// go to the group for their object id. Each group node is created on first use.
        /// </summary>
        public void AddShadowNode(SolbemexShadow shadow, bool bValidate)
        {
            try
            {
                // check if the shadow copy is valid
                Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS status = 0; 
                // Without bValidate the snapshot is never checked, so the shadow always goes to
                // its object id group.
                if (bValidate && shadow.IsInvalidSnapshot(ref status))
                {
                    SolbemexMasterNode masterNode;

                    // A status of 0 together with an invalid result puts the shadow in the unknown
                    // group; any other status puts it in the broken group.
                    if (status == 0)
                    { 
                        // Have we already added the unknown master node?
                        masterNode = FindMasterNode(Resources.NODE_UNKNOWN);

                        if (masterNode == null)
                        {                            
                            // Create a new internal master node
                            masterNode = new SolbemexMasterNode(Resources.NODE_UNKNOWN);
                            // The special group is a master node whose object id is the resource
                            // name, which is how FindMasterNode finds it again.
                            AddChildNode(masterNode);
                        }

                        // The shadow and each of its snapshots are flagged as unknown before the
                        // node is built from them.
                        shadow.m_unknown = true;

                        // Mark the snapshots as unknown
                        foreach (SolbemexSnapshot snapshot in shadow.m_snapshots)
                        {
                            EqlUtil.DebugMessage("Marking snapshots unknown");
                            snapshot.m_unknown = true;
                        }

                        // insert the unknown shadow copy into the unknown master node
                        masterNode.AddChildNode(new EqlShadowNode(shadow, masterNode.NodeID));
                        masterNode.RefreshView();
                    }
                    else
                    {
                        // Have we already added the broken master node?
                        masterNode = FindMasterNode(Resources.NODE_BROKEN);

                        if (masterNode == null)
                        {                            
                            // Create a new internal master node
                            masterNode = new SolbemexMasterNode(Resources.NODE_BROKEN);
                            AddChildNode(masterNode);
                        }

                        // The shadow and each of its snapshots are flagged as broken.
                        shadow.m_broken = true;

                        // Mark the snapshots as damaged
                        foreach (SolbemexSnapshot snapshot in shadow.m_snapshots)
                        {
                            EqlUtil.DebugMessage("Marking snapshot broken");
                            snapshot.m_broken = true;
                        }

                        // insert the broken shadow copy into the broken master node
                        masterNode.AddChildNode(new EqlShadowNode(shadow, masterNode.NodeID));
                        masterNode.RefreshView();
                    }
                }
                else
                {
                    // Have we already added the master node?
                    SolbemexMasterNode masterNode = FindMasterNode(shadow.m_objectId);

                    // Shadows sharing an object id share one master node; the first shadow of an
                    // id creates it.
                    if (masterNode == null)
                    {  
                        // Create a new internal master node
                        masterNode = new SolbemexMasterNode(shadow.m_objectId);
                        AddChildNode(masterNode);
                    }

                    // insert the shadow copy into the master node
                    masterNode.AddChildNode(new EqlShadowNode(shadow, masterNode.NodeID));
                    // The view of the group is refreshed after each added shadow.
                    masterNode.RefreshView();
                }
            }
            catch (System.Exception e)
            {
                // Errors are logged and swallowed, so in CreateChildren one failing shadow does
                // not stop the others from being added.
                EqlUtil.DebugMessage("SolbemexShadowListNode.AddShadowNode > Exception caught. " + e);
            }
        }

        /// <summary>
        /// Linear search over the direct children, returning the first whose m_objectId equals the
        /// argument, or null when none match; it serves both real object ids and the broken and
        /// unknown group names.
        /// </summary>
        public SolbemexMasterNode FindMasterNode(string objectId)
        {
            // The foreach casts every child to SolbemexMasterNode, so a child of another type
            // throws here.
            foreach (SolbemexMasterNode masterNode in Children)
            {   
                if (masterNode.m_objectId.Equals(objectId))
                {
                    return masterNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Every three seconds it reads the change-notification value under the settings key; a
        /// non-zero value means other clients changed the shadow set.
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)
        {
            RegistryKey key = null;
            // Stays false when the read throws, so no update runs.
            bool bRefreshChildren = false;

            try
            {
                key = Registry.LocalMachine.CreateSubKey(EqlSettings.s_settingsRegistryKey);
                // A missing value defaults to 0; the value is cast to int, so any other stored
                // type throws and is only logged.
                bRefreshChildren = ((int)key.GetValue(EqlSettings.s_shadowChangeNotificationKey, 0)) == 0 ? false : true;

                if (bRefreshChildren)
                {
                    // The flag is reset to 0 before the update runs, so a change signalled during
                    // the update is handled on a later tick.
                    key.SetValue(EqlSettings.s_shadowChangeNotificationKey, 0);
                }
                // The key is closed before the update, so it is not held open during the slower
                // work.
                key.Close();

                if (bRefreshChildren)
                {
                    EqlUtil.DebugMessage("SolbemexShadowListNode.timer_Tick > Refreshing shadow nodes."); 
                    // Uses the incremental update instead of a full rebuild, so the user's
                    // existing nodes remain and only changed ones are added or removed.
                    AddRemoveChildren();

                    // Refresh scheduled shadows to reflect changes in schedule
                    ((EqlRootNode) SnapIn.RootNode).m_schedulesNode.RefreshChildren();
                }
            }
            catch (System.Exception exception)
            {
                // Every failure in a tick is only logged; the timer keeps running and tries again
                // on the next tick.
                EqlUtil.DebugMessage("SolbemexShadowListNode.timer_Tick > Exception caught. " + exception);
            }
        }
    }
}
