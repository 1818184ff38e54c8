/*
 * A scope node stands for one scheduled task, identified by its task name. The constructor, and
 * later RefreshStatus, read the task through the snap-in's m_scheduler into the public fields:
 * status, last and next run times, result text, argument string, and the object id, schedule id,
 * comment and keep count parsed from those arguments, plus the first trigger's text. The parsed
 * object id chooses the node's icon. OnAction routes three action-pane items by their Tag string
 * to handlers that run, modify or delete the task; these then mark the scheduler's tasks stale and
 * call ValidateTree (modify only after OK).
 */
using System;
using System.Management;
using System.Management.Instrumentation;
using System.Runtime.InteropServices; // needed for StructLayout
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Action = Microsoft.ManagementConsole.Action;
using MTaskScheduler;

namespace ValvoRa
{
	// Node representing schedules in the system
	public class SolbemexScheduleNode : SolbemexScopeNode
	{
		// Members

		public string m_taskName = "";
		public string m_objectId = "";
		public string m_scheduleId = "";
		public string m_arguments = "";
		public DateTime m_lastRunTime = new DateTime();
		public DateTime m_nextRunTime = new DateTime();
		public TaskStatus m_taskStatus;
		public string m_lastRunResult = "";
		public string m_strSchedule = "";
		public string m_comment = "";
        /// <summary>
        /// Stays -1 until GatherTaskStatus parses a keep count from the arguments.
        /// </summary>
        public int m_keepCount = -1;

		public SolbemexScheduleNode(string taskName) :	base()
		{
			// The DataObject setter stores the name in m_taskName, so it must run before
			// DisplayName is derived from it. DisplayName drops as many leading characters as
			// TASK_PREFIX has, without checking that they match. A 10-character name with a
			// 4-character prefix yields 6 characters; a name shorter than the prefix makes
			// Substring throw.
			DataObject = taskName;
			DisplayName = m_taskName.Substring(Properties.InternalResources.TASK_PREFIX.Length);
			NodeID = Properties.Resources.TITLE_SCHED_NAME + "." + DisplayName;

			// This must run before FindObject because m_objectId comes from the task's arguments.
			// If the task is not found, m_objectId stays "".
			GatherTaskStatus();

			AddView(Properties.Resources.LBL_VIEW_SCHED_NODE, typeof(SolbemexScheduleView));
			EqlObject obj = EqlRequestor.FindObject(m_objectId);
			// With no matching object, the question icon is used.
			if (obj != null)
				ImageIndex = SelectedImageIndex = obj.ImageIndex;
			else
				ImageIndex = SelectedImageIndex = (int)ICONS.question16;

			// Add menu items...
			this.ActionsPaneItems.Add(new Action(Properties.Resources.ACT_RUN_SCHED_NOW, Properties.Resources.DESC_RUN_SCHED_NOW, (int)ICONS.run1632, "RunNow"));
			this.ActionsPaneItems.Add(new ActionSeparator());
			this.ActionsPaneItems.Add(new Action(Properties.Resources.ACT_MOD_SCHED, Properties.Resources.DESC_MOD_SCHED, (int)ICONS.tools16, "ModifySchedule"));
			this.ActionsPaneItems.Add(new Action(Properties.Resources.ACT_DEL_SCHED, Properties.Resources.DESC_DEL_SCHED, (int)ICONS.cancel16, "DeleteSchedule"));
		}

		public override object DataObject // override base so we can cast
		{
			get { return m_taskName; }
			set { m_taskName = (string) value; }
		}

		protected override void OnAction(Action action, AsyncStatus status)
		{
			// Tags that match none of the three strings are ignored.
			String internalAction = (String) action.Tag;
			if (internalAction == "RunNow")
			{
				this.RunNowHandler();
			}
			else if (internalAction == "ModifySchedule")
			{
				this.ModifyMenuHandler();
			}
			else if (internalAction == "DeleteSchedule") 
			{
				this.DeleteMenuHandler();
			}
		}

		// Public methods

		public void RefreshStatus()
		{
			GatherTaskStatus();
		}

		/// <summary>
		/// Force update of the object's member fields
		/// </summary>
		private void GatherTaskStatus()
		{
			// When the task is missing, the method returns early and every field keeps its
			// previous value.
			ITask iTask = ((SolbemexSnapIn)SnapIn).m_scheduler.GetTask(m_taskName);
			if (iTask == null)
			{
				EqlUtil.DebugMessage ("GatherTaskStatus > unable to find task named " + m_taskName);
				return;
			}
			int iStatus;
			iTask.GetStatus(out iStatus);
			m_taskStatus = (TaskStatus) iStatus;

			SystemTime runTime = new SystemTime();

			iTask.GetMostRecentRunTime (ref runTime);
			// A zero year is treated as "no time" and leaves the field unchanged, which is
			// initially the default DateTime. The same runTime struct is reused for the next-run
			// query.
			if (runTime.Year > 0)
				m_lastRunTime = new DateTime(runTime.Year, runTime.Month, runTime.Day, 
					runTime.Hour, runTime.Minute, runTime.Second, runTime.Milliseconds);

			iTask.GetNextRunTime(ref runTime);
			if (runTime.Year > 0)
				m_nextRunTime = new DateTime(runTime.Year, runTime.Month, runTime.Day, 
					runTime.Hour, runTime.Minute, runTime.Second, runTime.Milliseconds);

			uint retCode;
			try 
			{
				iTask.GetExitCode (out retCode);
				// Exit code 0 maps to the complete text and any other code to the fail text. A
				// throwing call maps to the not-started text in the catch.
				m_lastRunResult = (retCode == 0) ? Properties.Resources.PARAM_SCHED_COMPLETE : Properties.Resources.PARAM_SCHED_FAIL;
			}
			catch (Exception e)
			{
				// Can't find a way to differentiate between Task.GetExitCode error codes: never been run (-2147216630) or error trying to run (702)
				m_lastRunResult = Properties.Resources.PARAM_SCHED_NOT_START;
				EqlUtil.DebugMessage ("GatherTaskStatus > Exception caught. " + e);
			}

			IntPtr pParm;
			iTask.GetParameters(out pParm);
			m_arguments = EqlUtil.LPWStrToString(pParm);
			// The arguments are trimmed before the four parsers below read them.
			m_arguments = m_arguments.Trim();

			m_objectId = EqlRequestor.ParseObjectID (m_arguments);
			m_scheduleId = EqlRequestor.ParseScheduleID (m_arguments);	
			m_comment = EqlRequestor.ParseComment (m_arguments);
		    m_keepCount = EqlRequestor.ParseKeepCount (m_arguments);

			try
			{
				IntPtr pwszTrigger;
				// Only trigger index 0 is read. On failure, the exception's own text becomes
				// m_strSchedule.
				iTask.GetTriggerString(0, out pwszTrigger);
				m_strSchedule = EqlUtil.LPWStrToString(pwszTrigger);
			}
			catch (Exception e)
			{
				EqlUtil.DebugMessage ("GetTaskStatus > Exception caught while trying to get trigger string. " + e);
				m_strSchedule = e.ToString();
			}

			// Releases the COM reference taken by GetTask. The early return above leaves nothing
			// to release, because iTask is null on that path.
			if (System.Runtime.InteropServices.Marshal.IsComObject(iTask))
				System.Runtime.InteropServices.Marshal.ReleaseComObject(iTask);		
		}

		/// <summary>
		/// Handle the "Run Schedule Now" action
		/// </summary>
		protected void RunNowHandler()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				((SolbemexSnapIn)this.SnapIn).m_scheduler.RunTask(m_taskName);
			}
			catch (Exception e)
			{
				ShowErrorMsg (Properties.Resources.MSG_ERR_SCHED_NA_RUN, e);
			}
			finally
			{
				// Indirectly storage is stale, update it.
				Cursor.Current = Cursors.Default;
				// The finally block runs whether or not RunTask threw, so shadows and tasks are
				// always marked stale and the tree is revalidated.
				EqlRequestor.ShadowsStale = true;
				((SolbemexSnapIn)this.SnapIn).m_scheduler.TasksStale = true;
				((SolbemexSnapIn)this.SnapIn).ValidateTree();	// update based on the task schedule
			}
		}

		/// <summary>
		/// Handle the "Modify" action
		/// </summary>
		protected void ModifyMenuHandler()
		{
			DialogResult res = ((SolbemexSnapIn)this.SnapIn).m_scheduler.ShowTaskWizard(m_taskName, m_scheduleId, m_objectId, false, m_comment);

			// The tree is revalidated only when the wizard returns OK; cancelling changes nothing.
			if (res == DialogResult.OK)
			{
				((SolbemexSnapIn)this.SnapIn).ValidateTree();	// update tree due to new schedule
			}
		}
		/// <summary>
		/// Handle the "Delete" action
		/// </summary>
		protected void DeleteMenuHandler()
		{
			// Any answer other than Yes leaves the task and node untouched.
			if (ShowMessage(Properties.Resources.MSG_DEL_SCHED + m_objectId + "?", Properties.Resources.TITLE_DEL_SCHED, MessageBoxButtons.YesNo)
				!= DialogResult.Yes)
				return;

			DeleteScheduleNode();
		}

		/// <summary>
		/// Returns true only when DeleteTask and RemoveNode both succeed. Otherwise it shows the
		/// error and returns false. Either way, the finally block resets the cursor, marks tasks
		/// stale and revalidates the tree.
		/// </summary>
		public bool DeleteScheduleNode()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				((SolbemexSnapIn)this.SnapIn).m_scheduler.DeleteTask(m_taskName);
				RemoveNode(this);
				return true;
			}
			catch (Exception e)
			{
				EqlUtil.DebugMessage ("DeleteScheduleNode > Exception caught. " + e);
				ShowErrorMsg (Properties.Resources.MSG_ERR_DEL_SCHED, e);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				((SolbemexSnapIn)this.SnapIn).m_scheduler.TasksStale = true;
				((SolbemexSnapIn)this.SnapIn).ValidateTree();	// update tree due to deleted schedule
			}
		}


	} // end of class
}
