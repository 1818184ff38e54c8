/*
 * Wraps one scheduler task so that its first trigger and its parameters can be read, edited and
 * saved back. The constructor loads the task and keeps its first trigger. If the task has no
 * trigger, it builds a daily trigger set to five minutes from now. Callers may change `m_trigger`
 * or `Parameters` and then call `SaveTask`, which swaps every trigger on the task for `m_trigger`
 * and writes the task. `ShowProperties` logs the task's settings and is used by `SaveTask` before
 * and after the swap.
 */
using System;
using MTaskScheduler;
using System.Windows.Forms;

namespace ValvoRa
{
    public class SolbemexTaskInfo
    {
        public TaskStatus m_taskStatus;
        /// <summary>
        /// The single trigger that `SaveTask` writes back. It is public so callers can replace or
        /// edit it before saving.
        /// </summary>
        public Trigger m_trigger;

        private Task m_task;
        private SolbemexSnapIn m_snapIn;

        public SolbemexTaskInfo(ITask task, string taskName, SolbemexSnapIn snapIn)
        {
            try
            {
                m_snapIn = snapIn;

                EqlUtil.DebugMessage("SolbemexTaskInfo > calling task.GetParams");

                m_task = new Task(task, taskName);

                EqlUtil.DebugMessage("SolbemexTaskInfo > Parameters: " + Parameters + " Trigger count: " + m_task.Triggers.Count);

                // Only the first trigger is kept: the loop stops after one pass, and any later
                // triggers are lost when the task is saved.
                foreach (Trigger trig in m_task.Triggers)
                {
                    m_trigger = trig;
                    EqlUtil.DebugMessage("TaskTriggerType = " + m_trigger.taskTrigger.Type);
                    break;
                }

                // The fallback trigger fires five minutes from now. For example, at 23:58 adding
                // five minutes gives 00:03 on the next day, but only the hour and minute are used,
                // so the trigger becomes daily at 00:03.
                if (m_task.Triggers.Count == 0 || m_trigger == null)
                {
                    DateTime dt = DateTime.Now;
                    dt = dt + new TimeSpan(0, 5, 0);    // bump by 5 minutes

                    // Hour (0–23) and minute (0–59) always fit in `Int16`, so these conversions
                    // cannot overflow.
                    Int16 Hour = Convert.ToInt16(dt.Hour);
                    Int16 Minute = Convert.ToInt16(dt.Minute);

                    m_trigger = new DailyTrigger (Hour, Minute, 1);
                }

                EqlUtil.DebugMessage("SolbemexTaskInfo > Done");
            }
            catch (Exception ex)
            {
                // Failures are logged and passed on, so no object exists without a task or trigger.
                EqlUtil.DebugMessage("SolbemexTaskInfo > Exception caught. " + ex);
                throw;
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
                EqlUtil.DebugMessage("SaveTask > Show properties of old task");

                ShowProperties();

                EqlUtil.DebugMessage("SaveTask > removing old triggers from the task");

                // Clearing before adding leaves the task with exactly one trigger, `m_trigger`.
                m_task.Triggers.Clear();

                EqlUtil.DebugMessage("SaveTask > adding new triggers in the task");
                
                m_task.Triggers.Add(m_trigger);

                EqlUtil.DebugMessage("SaveTask > Show properties of new task");

                ShowProperties();

                EqlUtil.DebugMessage("SaveTask > Parameters: " + Parameters);

                EqlUtil.DebugMessage("SaveTask > saving the task");

                // If any step fails, the in-memory triggers may already have been changed even
                // though nothing was written. The error is shown through the snap-in and `false`
                // is returned instead of throwing.
                m_task.Save();

                EqlUtil.DebugMessage("SaveTask > done.");

                return true;
            }
            catch (Exception ex)
            {
                m_snapIn.ShowErrorMsg(ValvoRa.Properties.Resources.MSG_ERR_SAVE_SCHED, ex);

                return false;
            }

        }

        public void ShowProperties()
        {
            EqlUtil.DebugMessage(m_task.Name);

            // These reads are wrapped so that a failure is logged and the remaining properties are
            // still written out.
            try
            {
                EqlUtil.DebugMessage("  Acct- {"   +  m_task.AccountName + "}");
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("  Acct- Exception: " + ex.Message);
            }

            EqlUtil.DebugMessage("  App- {"   +  m_task.ApplicationName + "}");
            EqlUtil.DebugMessage("  Parms- {"  +  m_task.Parameters + "}");
            EqlUtil.DebugMessage("  Comment- {"   +  m_task.Comment + "}");
            EqlUtil.DebugMessage("  Creator- {"   +  m_task.Creator + "}");

            try
            {
                EqlUtil.DebugMessage("  ExitCode- " + m_task.ExitCode);
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("  ExitCode- Exception: " + ex.Message);
            }

            if (m_task.Hidden == true)
            {
                EqlUtil.DebugMessage("  Hidden");
            }

            EqlUtil.DebugMessage("  Flags- "   +  m_task.Flags);
            EqlUtil.DebugMessage("  IdleWaitDeadline- "   + m_task.IdleWaitDeadlineMinutes);
            EqlUtil.DebugMessage("  IdleWait- "   +  m_task.IdleWaitMinutes);
            EqlUtil.DebugMessage("  MaxRunTime- "   + m_task.MaxRunTime);
            EqlUtil.DebugMessage("  LastRun- "  +  m_task.MostRecentRunTime);
            EqlUtil.DebugMessage("  NextRun- "  +  m_task.NextRunTime);
            EqlUtil.DebugMessage("  Priority- "  +  m_task.Priority);
            EqlUtil.DebugMessage("  Status- "   +  m_task.Status.ToString() );
            EqlUtil.DebugMessage("  WorkingDir- "   +  m_task.WorkingDirectory);
            // After the constructor succeeds, `m_trigger` is never null, because either the first
            // trigger or the fallback was assigned.
            EqlUtil.DebugMessage("  Trigger- " + m_trigger.ToString());
            EqlUtil.DebugMessage("  TriggerType- " + m_trigger.taskTrigger.Type);
       
        }
    }
}
