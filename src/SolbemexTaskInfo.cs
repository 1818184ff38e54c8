using System;
using MTaskScheduler;
using System.Windows.Forms;

namespace ValvoRa
{
    /// <summary>
    /// Holds one job and the single trigger it will be saved with, either the job's first trigger
    /// or a daily fallback.
    /// </summary>
    public class SolbemexTaskInfo
    {
        public TaskStatus m_taskStatus;
        public Trigger m_trigger;

        private Task m_task;
        private SolbemexSnapIn m_snapIn;

        public SolbemexTaskInfo(ITask task, string taskName, SolbemexSnapIn snapIn)
        {
            try
            {
                m_snapIn = snapIn;

                SolbemexUtil.DebugMessage("SolbemexTaskInfo > calling task.GetParams");

                m_task = new Task(task, taskName);

                SolbemexUtil.DebugMessage("SolbemexTaskInfo > Parameters: " + Parameters + " Trigger count: " + m_task.Triggers.Count);

                // Only the first trigger is kept. Any others are dropped when SaveTask clears the
                // collection.
                foreach (Trigger trig in m_task.Triggers)
                {
                    m_trigger = trig;
                    SolbemexUtil.DebugMessage("TaskTriggerType = " + m_trigger.taskTrigger.Type);
                    break;
                }

                // The null check also covers a collection whose first item is null.
                if (m_task.Triggers.Count == 0 || m_trigger == null)
                {
                    DateTime dt = DateTime.Now;
                    // Five minutes from now, so that a run time set just before saving is not
                    // already past. It wraps past midnight, so 23:58 gives 00:03.
                    dt = dt + new TimeSpan(0, 5, 0);    // bump by 5 minutes

                    // Hour is 0–23 and minute is 0–59, so both always fit in Int16.
                    Int16 Hour = Convert.ToInt16(dt.Hour);
                    Int16 Minute = Convert.ToInt16(dt.Minute);

                    m_trigger = new DailyTrigger (Hour, Minute, 1);
                }

                SolbemexUtil.DebugMessage("SolbemexTaskInfo > Done");
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the object may exist without a task or trigger.
                SolbemexUtil.DebugMessage("SolbemexTaskInfo > Exception caught. " + ex);
            }
        }

        public string Parameters
        {
            get
            {
                return m_task.Parameters;
            }
            set
            {
                m_task.Parameters = value;
            }
        }

        public bool SaveTask()
        {
            try
            {
                SolbemexUtil.DebugMessage("SaveTask > Show properties of old task");

                ShowProperties();

                SolbemexUtil.DebugMessage("SaveTask > removing old triggers from the task");

                // Clearing before adding leaves the job with exactly one trigger.
                m_task.Triggers.Clear();

                SolbemexUtil.DebugMessage("SaveTask > adding new triggers in the task");
                
                m_task.Triggers.Add(m_trigger);

                SolbemexUtil.DebugMessage("SaveTask > Show properties of new task");

                // Unguarded property reads here can throw, and that aborts the save before Save
                // runs.
                ShowProperties();

                SolbemexUtil.DebugMessage("SaveTask > Parameters: " + Parameters);

                SolbemexUtil.DebugMessage("SaveTask > saving the task");

                m_task.Save();

                SolbemexUtil.DebugMessage("SaveTask > done.");

                return true;
            }
            catch (Exception ex)
            {
                // On failure, the in-memory triggers have already been replaced even though
                // nothing was saved.
                m_snapIn.ShowErrorMsg(ValvoRa.Properties.Resources.MSG_ERR_SAVE_SCHED, ex);

                return false;
            }

        }

        public void ShowProperties()
        {
            SolbemexUtil.DebugMessage(m_task.Name);

            // Reading the account can throw, so it is guarded to let the rest of the log still
            // print.
            try
            {
                SolbemexUtil.DebugMessage("  Acct- {"   +  m_task.AccountName + "}");
            }
            catch (Exception ex)
            {
                SolbemexUtil.DebugMessage("  Acct- Exception: " + ex.Message);
            }

            SolbemexUtil.DebugMessage("  App- {"   +  m_task.ApplicationName + "}");
            SolbemexUtil.DebugMessage("  Parms- {"  +  m_task.Parameters + "}");
            SolbemexUtil.DebugMessage("  Comment- {"   +  m_task.Comment + "}");
            SolbemexUtil.DebugMessage("  Creator- {"   +  m_task.Creator + "}");

            try
            {
                SolbemexUtil.DebugMessage("  ExitCode- " + m_task.ExitCode);
            }
            catch (Exception ex)
            {
                SolbemexUtil.DebugMessage("  ExitCode- Exception: " + ex.Message);
            }

            if (m_task.Hidden == true)
            {
                SolbemexUtil.DebugMessage("  Hidden");
            }

            SolbemexUtil.DebugMessage("  Flags- "   +  m_task.Flags);
            SolbemexUtil.DebugMessage("  IdleWaitDeadline- "   + m_task.IdleWaitDeadlineMinutes);
            SolbemexUtil.DebugMessage("  IdleWait- "   +  m_task.IdleWaitMinutes);
            SolbemexUtil.DebugMessage("  MaxRunTime- "   + m_task.MaxRunTime);
            SolbemexUtil.DebugMessage("  LastRun- "  +  m_task.MostRecentRunTime);
            SolbemexUtil.DebugMessage("  NextRun- "  +  m_task.NextRunTime);
            SolbemexUtil.DebugMessage("  Priority- "  +  m_task.Priority);
            SolbemexUtil.DebugMessage("  Status- "   +  m_task.Status.ToString() );
            SolbemexUtil.DebugMessage("  WorkingDir- "   +  m_task.WorkingDirectory);
            SolbemexUtil.DebugMessage("  Trigger- " + m_trigger.ToString());
            SolbemexUtil.DebugMessage("  TriggerType- " + m_trigger.taskTrigger.Type);
       
        }
    }
}
