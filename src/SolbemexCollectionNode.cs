/*
 * Puts one collection into the MMC scope tree as a node and connects it to the backup, schedule
 * and delete actions. The constructor stores the collection through DataObject and builds the
 * name, ID and icon from it. It adds actions according to whether a scheduler exists and whether
 * the collection can be edited, then loads the collection's settings if they are not loaded yet.
 * OnAction sends each action to a handler by its Tag string. Refresh and delete both set
 * EqlRequestor.CollectionsStale and call ValidateTree, so that the shared collection list is
 * rebuilt.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using ValvoRa;
using ValvoRa.Properties;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ValvoRa
{
    public class SolbemexCollectionNode : SolbemexScopeNode
    {
        /// <summary>
        /// Holds the same object that DataObject returns. The DataObject setter is what assigns it.
        /// </summary>
        public EqlCollection m_collection;

        public SolbemexCollectionNode(EqlCollection collection)
        {
            // Goes through the overridden setter, which casts to EqlCollection and stores the
            // result in m_collection.
            this.DataObject = collection;

            this.DisplayName = collection.Label;
            // The ID is the list resource text, a dot, then the label, so it changes whenever the
            // label does.
            this.NodeID = Resources.LBL_COLLECT_LIST + "." + this.DisplayName;
            // Both indexes get the same value, so the icon stays the same when the node is
            // selected.
            this.ImageIndex = this.SelectedImageIndex = collection.ImageIndex;
            // The OR adds Delete and keeps any verbs already enabled.
            this.EnabledStandardVerbs |= StandardVerbs.Delete;

            // Add our views
            this.AddView(Resources.LBL_VIEW_COLLECT, typeof(SolbemexCollectionView));

            // Add Actions Menu
            this.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(Resources.ACT_CREATE_COPY_SET,
                                                                             Resources.DESC_CREATE_COLLECT_COPY, (int)ICONS.diamondfolder16, "CreateShadow"));
            // After checking for Scheduler, menu setup continues with putting separator on and adding create new schedule
            if (((SolbemexSnapIn) SnapIn).m_bSchedulerPresent)
            {
                // Adds the separator and the schedule action only when the snap-in found a
                // scheduler.
                ActionsPaneItems.Add(new ActionSeparator());
                this.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(Resources.ACT_CREATE_NEW_SCHED,
                                                                                 Resources.DESC_CREATE_NEW_SCHED, (int)ICONS.schedule16,
                                                                                 "ConfigureSchedule"));
            }

            // Only editable collections get the modify and delete actions.
            if(collection.m_editableCollection)
            {
                ActionsPaneItems.Add(new ActionSeparator());
                this.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(Resources.ACT_MODIFY_COLLECT,
                                                 Resources.DESC_MODIFY_COLLECT, (int)ICONS.tools16, "ModifyCollection"));
                this.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(Resources.ACT_DEL_COLLECT,
                                                 Resources.DESC_DEL_COLLECT, (int)ICONS.cancel16, "DeleteCollection"));
            }

            // A failed load does not stop the node from being built. The user sees a warning with
            // the exception text, and the node stays in the tree.
            try
            {
                if (!collection.Loaded)
                {
                    collection.LoadSettings();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(Resources.MSG_FAILED_TO_LOAD_COLLECTION + DisplayName + "\r\n\r\n" + err.ToString(), Resources.TITLE_APPLICATION,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public override Object DataObject
        {
            get { return this.m_collection; }
            // The cast throws for any object that is not an EqlCollection.
            set { this.m_collection = (EqlCollection)value; }
        }

        /// <summary>
        /// Marks the shared collection list as stale so it is regenerated the next time it is accessed,
        /// and resumes the tree validation so the UI gets updated in a timely manner.
        /// </summary>
        protected override void OnRefresh(AsyncStatus status)
        {
            // Every node that reads the shared list rebuilds it on its next access.
            EqlRequestor.CollectionsStale = true;
            ((SolbemexSnapIn)SnapIn).ValidateTree();
        }

        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            // Each case must match a Tag string set in the constructor exactly. An unknown tag
            // falls through and does nothing.
            switch ((string) action.Tag)
            {
                case "CreateShadow":
                    ShadowMenuHandler();
                    break;
                case "ConfigureSchedule":
                    ScheduleMenuHandler();
                    break;
                case "ModifyCollection":
                    ModifyMenuHandler();
                    break;
                case "DeleteCollection":
                    DeleteMenuHandler();
                    break;
            }
        }

        protected void ShadowMenuHandler()
        {
            // The third argument is false in this call.
            SolbemexBackupWizard.CreateShadow(this, m_collection, false);
        }

        protected void ScheduleMenuHandler()
        {
            // Passes two empty strings and the collection's ObjectId, so the new task is tied to
            // this collection.
            DialogResult res = ((SolbemexSnapIn) SnapIn).m_scheduler.ShowTaskWizard("", "", m_collection.ObjectId, true);
            // The tree is revalidated only when the wizard ends with OK.
            if (res == DialogResult.OK)
            {
                ((SolbemexSnapIn)SnapIn).ValidateTree();
            }
        }

        protected void ModifyMenuHandler()
        {
            SolbemexBackupWizard.ModifyCollection(this, m_collection);
        }

        protected void DeleteMenuHandler()
        {
            // Nothing happens unless the user answers Yes. The steps then run in a fixed order:
            // schedules, then the stored collection, then the node. The first step that throws
            // skips the rest.
            if (
                ShowMessage(
                    Resources.MSG_DEL_COLLECT + m_collection.m_collectionName + "?\r\n\r\n" +
                    Resources.MSG_DEL_COLLECT_2,
                    Resources.DESC_DEL_COLLECT,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // This could take a while, so flip to the hourglass cursor
                Cursor.Current = Cursors.WaitCursor;
                // The outer finally runs even when ShowErrorMsg throws, so the cursor is always
                // restored and the list always marked stale.
                try
                {
                    try
                    {
                        // Remove all schedule tasks referring to this collection
                        EqlUtil.DebugMessage("SolbemexCollectionNode.DeleteMenuHandler > deleting schedules associated with this collection");
                        ((SolbemexSnapIn) SnapIn).DeleteScheduleUsingObjectID(m_collection.ObjectId);

                        // Remove from persistence mechanism
                        EqlUtil.DebugMessage("SolbemexCollectionNode.DeleteMenuHandler > deleting collection");
                        // Runs after the schedules that refer to this ObjectId have been removed.
                        m_collection.DeleteCollection();

                        // Remove from map of nodes, removing from visible node tree automatically
                        EqlUtil.DebugMessage("SolbemexCollectionNode.DeleteMenuHandler > deleting collection node");
                        // The node leaves the tree only after the stored collection has been
                        // deleted without error.
                        this.RemoveNode(this);
                    }
                    catch (Exception err)
                    {
                        EqlUtil.DebugMessage("SolbemexCollectionNode.DeleteMenuHandler > Exception caught. " + err);
                        ShowErrorMsg(Resources.MSG_ERR_DEL_COLLECT, err);
                    }
                }
                finally
                {
                    // signal other nodes that collection list needs refreshing
                    EqlRequestor.CollectionsStale = true; 
                    // restart the visible node validation loop
                    ((SolbemexSnapIn) SnapIn).ValidateTree();
                    // Restores the cursor that was switched to the wait cursor before the try.
                    Cursor.Current = Cursors.Default;
                }
            }
        }
    }
}
