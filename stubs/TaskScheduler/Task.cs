// Stand-in for the managed side of the MTaskScheduler wrapper: Task (one work item with its trigger
// list) and the Trigger / DailyTrigger classes, over the stand-in interop in Interop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MTaskScheduler
{
    /// <summary>One trigger; its data is the public TASK_TRIGGER field.</summary>
    public class Trigger
    {
        public TaskTrigger taskTrigger;

        /// <summary>A trigger that begins today.</summary>
        public Trigger()
        {
            DateTime today = DateTime.Today;
            taskTrigger.TriggerSize = (ushort)Marshal.SizeOf(typeof(TaskTrigger));
            taskTrigger.BeginYear = (ushort)today.Year;
            taskTrigger.BeginMonth = (ushort)today.Month;
            taskTrigger.BeginDay = (ushort)today.Day;
        }

        /// <summary>A copy of the data of an existing trigger.</summary>
        public Trigger(ITaskTrigger iTrigger)
        {
            iTrigger.GetTrigger(ref taskTrigger);
        }

        internal Trigger(TaskTrigger data)
        {
            taskTrigger = data;
        }

        public override string ToString()
        {
            return TriggerText.Describe(taskTrigger);
        }
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger(short hour, short minute, short daysInterval)
        {
            taskTrigger.Type = TaskTriggerType.TIME_TRIGGER_DAILY;
            taskTrigger.StartHour = (ushort)hour;
            taskTrigger.StartMinute = (ushort)minute;
            taskTrigger.Data.daily.DaysInterval = (ushort)daysInterval;
        }
    }

    /// <summary>The triggers of a Task; they are written to the work item by Task.Save.</summary>
    public class TriggerList : IEnumerable<Trigger>
    {
        private readonly List<Trigger> m_triggers = new List<Trigger>();

        public int Count
        {
            get { return m_triggers.Count; }
        }

        public void Add(Trigger trigger)
        {
            m_triggers.Add(trigger);
        }

        public void Clear()
        {
            m_triggers.Clear();
        }

        public IEnumerator<Trigger> GetEnumerator()
        {
            return m_triggers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A work item opened or created through ITaskScheduler.</summary>
    public class Task
    {
        private readonly CTask m_task;
        private readonly string m_name;
        private readonly TriggerList m_triggers = new TriggerList();

        public Task(ITask iTask, string name)
        {
            m_task = iTask as CTask;
            if (m_task == null)
            {
                throw new ArgumentException("Not a work item of this scheduler.", "iTask");
            }
            m_name = name;
            foreach (TaskTrigger data in m_task.m_job.Triggers)
            {
                m_triggers.Add(new Trigger(data));
            }
        }

        public string Name
        {
            get { return m_name; }
        }

        public TriggerList Triggers
        {
            get { return m_triggers; }
        }

        public string Parameters
        {
            get { return m_task.m_job.Parameters; }
            set { m_task.SetParameters(value); }
        }

        public string ApplicationName
        {
            get { return m_task.m_job.ApplicationName; }
        }

        public string WorkingDirectory
        {
            get { return m_task.m_job.WorkingDirectory; }
        }

        /// <summary>Throws until SetAccountInformation was called.</summary>
        public string AccountName
        {
            get
            {
                if (m_task.m_job.AccountName == null)
                {
                    throw new COMException("No account information set.", HResult.SCHED_E_ACCOUNT_INFORMATION_NOT_SET);
                }
                return m_task.m_job.AccountName;
            }
        }

        // Nothing in the stand-in sets these; they read as a new work item's defaults.
        public string Comment
        {
            get { return ""; }
        }

        public string Creator
        {
            get { return ""; }
        }

        public bool Hidden
        {
            get { return false; }
        }

        public uint Flags
        {
            get { return 0; }
        }

        public int IdleWaitDeadlineMinutes
        {
            get { return 60; }
        }

        public int IdleWaitMinutes
        {
            get { return 10; }
        }

        public TimeSpan MaxRunTime
        {
            get { return TimeSpan.FromHours(72); }
        }

        public ProcessPriorityClass Priority
        {
            get { return ProcessPriorityClass.Normal; }
        }

        /// <summary>Throws when the task never ran or its program could not be started.</summary>
        public int ExitCode
        {
            get { return m_task.m_job.ExitCode(); }
        }

        /// <summary>DateTime.MinValue when the task never ran.</summary>
        public DateTime MostRecentRunTime
        {
            get { return m_task.m_job.LastRun ?? DateTime.MinValue; }
        }

        /// <summary>DateTime.MinValue when no trigger runs again.</summary>
        public DateTime NextRunTime
        {
            get { return CurrentJob().NextRun(DateTime.Now) ?? DateTime.MinValue; }
        }

        public TaskStatus Status
        {
            get { return CurrentJob().Status(DateTime.Now); }
        }

        /// <summary>Writes the work item with the triggers now in the list.</summary>
        public void Save()
        {
            m_task.m_job.Triggers = CurrentTriggers();
            m_task.Save();
        }

        // Status and next run follow the list as it is now, saved or not.
        private JobFile CurrentJob()
        {
            JobFile job = new JobFile();
            job.Triggers = CurrentTriggers();
            job.LastRun = m_task.m_job.LastRun;
            return job;
        }

        private List<TaskTrigger> CurrentTriggers()
        {
            List<TaskTrigger> triggers = new List<TaskTrigger>();
            foreach (Trigger trigger in m_triggers)
            {
                triggers.Add(trigger.taskTrigger);
            }
            return triggers;
        }
    }
}
