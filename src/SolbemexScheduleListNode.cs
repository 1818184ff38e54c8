using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    /// <summary>
    /// Contains one <see cref="SolbemexScheduleNode"/> per scheduled task of this snap-in (the
    /// tasks whose name starts with the task prefix). Created only when a scheduler is present.
    /// </summary>
    public class SolbemexScheduleListNode : SolbemexScopeNode
    {
        public SolbemexScheduleListNode()
        {
            DisplayName = Properties.Resources.TITLE_SCHED_NAME;
            NodeID = Properties.InternalResources.LBL_ROOT + "." + DisplayName;

            ImageIndex = SelectedImageIndex = (int)ICONS.schedule16;
            EnabledStandardVerbs = StandardVerbs.Refresh;

            AddView(Properties.Resources.LBL_VIEW_SCHED_LIST_NODE, typeof(SolbemexScheduleListView));

            CreateChildren(true);
        }

        /// <summary>
        /// User initiated refresh: the task list is read again.
        /// </summary>
        protected override void OnRefresh(AsyncStatus status)
        {
            // Refreshing usually does a reselect of the same node, which is ignored so the view
            // does not flicker.
            ((SolbemexSnapIn)SnapIn).m_ignoreNextNodeSelection = true;
            CreateChildren(true);
            base.OnRefresh(status);
        }

        /// <summary>
        /// Rebuilds the schedule nodes from the scheduler's task names.
        /// </summary>
        /// <param name="forceRepoll">Marks the cached task list stale so it is read again.</param>
        public override void CreateChildren(bool forceRepoll)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                EqlScheduler scheduler = ((SolbemexSnapIn)SnapIn).m_scheduler;
                if (forceRepoll)
                {
                    scheduler.TasksStale = true;
                }

                // Read before the old nodes go, so a failed read keeps the existing ones.
                ArrayList taskNames = scheduler.TaskNames;

                RemoveChildren();

                foreach (string taskName in taskNames)
                {
                    // Tasks of other programs share the scheduler; only ours carry the prefix.
                    if (!taskName.StartsWith(Properties.InternalResources.TASK_PREFIX, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }
                    // A task whose node fails to build is logged and left out.
                    try
                    {
                        AddChildNode(new SolbemexScheduleNode(taskName));
                    }
                    catch (Exception e)
                    {
                        EqlUtil.DebugMessage("SolbemexScheduleListNode.CreateChildren > Exception caught. " + e);
                    }
                }

                OnDataChanged(new EventArgs());
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("SolbemexScheduleListNode.CreateChildren > Could not retrieve list of schedules. " + e);
                // A scheduled run gets no modal box, which no one would close.
                if (!EqlRequestor.s_launchedByScheduler)
                {
                    MessageBox.Show(Properties.Resources.MSG_ERR_LIST_SCHED + e, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads the status (last and next run, result) of every schedule again, after a scheduled
        /// run may have changed it, and shows it in the views.
        /// </summary>
        public void RefreshChildren()
        {
            foreach (SolbemexScheduleNode child in Children)
            {
                try
                {
                    child.RefreshStatus();
                    child.RefreshView();
                }
                catch (Exception e)
                {
                    EqlUtil.DebugMessage("SolbemexScheduleListNode.RefreshChildren > Exception caught. " + e);
                }
            }
            OnDataChanged(new EventArgs());
        }
    }
}
