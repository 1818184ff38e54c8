// Stand-in for the Windows Task Scheduler 1.0 COM interop (ITaskScheduler, IEnumWorkItems, ITask,
// ITaskTrigger, the TASK_TRIGGER structures and their enums) as the MTaskScheduler wrapper exposes it.
// Only the members ValvoRa calls. Work items are plain files in $STANDIN_DIR/tasks/ (see JobFile.cs);
// no program is ever started.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace MTaskScheduler
{
    /// <summary>TASK_TRIGGER_TYPE.</summary>
    public enum TaskTriggerType
    {
        TIME_TRIGGER_ONCE = 0,
        TIME_TRIGGER_DAILY = 1,
        TIME_TRIGGER_WEEKLY = 2,
        TIME_TRIGGER_MONTHLYDATE = 3,
        TIME_TRIGGER_MONTHLYDOW = 4,
        EVENT_TRIGGER_ON_IDLE = 5,
        EVENT_TRIGGER_AT_SYSTEMSTART = 6,
        EVENT_TRIGGER_AT_LOGON = 7,
    }

    /// <summary>rgfDaysOfTheWeek bits (TASK_SUNDAY ... TASK_SATURDAY).</summary>
    [Flags]
    public enum DaysOfTheWeek : ushort
    {
        Sunday = 0x1,
        Monday = 0x2,
        Tuesday = 0x4,
        Wednesday = 0x8,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40,
    }

    /// <summary>wWhichWeek values (TASK_FIRST_WEEK ... TASK_LAST_WEEK).</summary>
    public enum WhichWeek : ushort
    {
        FirstWeek = 1,
        SecondWeek = 2,
        ThirdWeek = 3,
        FourthWeek = 4,
        LastWeek = 5,
    }

    /// <summary>rgfMonths bits (TASK_JANUARY ... TASK_DECEMBER).</summary>
    [Flags]
    public enum MonthsOfTheYear : ushort
    {
        January = 0x1,
        February = 0x2,
        March = 0x4,
        April = 0x8,
        May = 0x10,
        June = 0x20,
        July = 0x40,
        August = 0x80,
        September = 0x100,
        October = 0x200,
        November = 0x400,
        December = 0x800,
    }

    /// <summary>TASK_TRIGGER rgFlags bits.</summary>
    public enum _TASK_TRIGGER_FLAG : uint
    {
        TASK_TRIGGER_FLAG_HAS_END_DATE = 0x1,
    }

    /// <summary>The status HRESULTs ITask.GetStatus returns (SCHED_S_*).</summary>
    public enum TaskStatus
    {
        Ready = 0x00041300,
        Has_Not_Run = 0x00041303,
        No_More_Runs = 0x00041304,
        No_Valid_Triggers = 0x00041307,
        Event_Trigger = 0x00041308,
    }

    /// <summary>SYSTEMTIME (the fields read).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SystemTime
    {
        /// <summary>
        /// The Windows SYSTEMTIME has a day-of-week word between Month and Day, which this struct
        /// leaves out, so its layout and size differ from the native structure.
        /// </summary>
        public ushort Year;
        public ushort Month;
        public ushort Day;
        public ushort Hour;
        public ushort Minute;
        public ushort Second;
        public ushort Milliseconds;
    }

    /// <summary>DAILY.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Daily
    {
        public ushort DaysInterval;
    }

    /// <summary>WEEKLY.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Weekly
    {
        public ushort WeeksInterval;
        public ushort DaysOfTheWeek;
    }

    /// <summary>MONTHLYDATE.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MonthlyDate
    {
        public uint Days;
        public ushort Months;
    }

    /// <summary>MONTHLYDOW.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MonthlyDOW
    {
        public ushort WhichWeek;
        public ushort DaysOfTheWeek;
        public ushort Months;
    }

    /// <summary>TRIGGER_TYPE_UNION: the four views share the same six bytes.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct TriggerTypeData
    {
        [FieldOffset(0)] public Daily daily;
        [FieldOffset(0)] public Weekly weekly;
        [FieldOffset(0)] public MonthlyDate monthlyDate;
        [FieldOffset(0)] public MonthlyDOW monthlyDOW;
    }

    /// <summary>TASK_TRIGGER.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TaskTrigger
    {
        /// <summary>
        /// The Windows TASK_TRIGGER has a Reserved1 word after the size and a Reserved2 word before
        /// RandomMinutesInterval, both missing here. The layout, the offsets and the size that
        /// ParseTrigger stores in TriggerSize therefore differ from the native structure.
        /// </summary>
        public ushort TriggerSize;
        public ushort BeginYear;
        public ushort BeginMonth;
        public ushort BeginDay;
        public ushort EndYear;
        public ushort EndMonth;
        public ushort EndDay;
        public ushort StartHour;
        public ushort StartMinute;
        public uint MinutesDuration;
        public uint MinutesInterval;
        public uint Flags;
        public TaskTriggerType Type;
        public TriggerTypeData Data;
        public ushort RandomMinutesInterval;
    }

    [Guid("148BD52B-A2AB-11CE-B11F-00AA00530503")]
    public interface ITaskTrigger
    {
        void GetTrigger(ref TaskTrigger trigger);
    }

    [Guid("148BD528-A2AB-11CE-B11F-00AA00530503")]
    public interface IEnumWorkItems
    {
        /// <summary>
        /// Returns S_OK (0) when celt names were fetched, S_FALSE (1) when fewer. names is a
        /// CoTaskMem array of CoTaskMem UTF-16 strings ("name.job"), IntPtr.Zero when none; the
        /// caller frees the strings and the array.
        /// </summary>
        int Next(uint celt, out IntPtr names, out uint fetched);
    }

    [Guid("148BD524-A2AB-11CE-B11F-00AA00530503")]
    public interface ITask
    {
        void SetApplicationName(string name);
        void SetWorkingDirectory(string dir);
        void SetParameters(string parameters);
        void SetAccountInformation(string account, string password);
        void Run();
        void GetStatus(out int status);
        void GetMostRecentRunTime(ref SystemTime time);
        void GetNextRunTime(ref SystemTime time);
        void GetExitCode(out uint exitCode);
        void GetParameters(out IntPtr parameters);
        void GetTriggerString(ushort trigger, out IntPtr text);
    }

    [Guid("148BD527-A2AB-11CE-B11F-00AA00530503")]
    public interface ITaskScheduler
    {
        void Enum(out IEnumWorkItems items);
        void Activate(string name, ref Guid iid, out object unknown);
        void NewWorkItem(string name, ref Guid clsid, ref Guid iid, out object unknown);
        void Delete(string name);
    }

    internal static class HResult
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int CLASS_E_CLASSNOTAVAILABLE = unchecked((int)0x80040111);
        public const int ERROR_FILE_NOT_FOUND = unchecked((int)0x80070002);
        public const int ERROR_FILE_EXISTS = unchecked((int)0x80070050);
        public const int E_ACCESSDENIED = unchecked((int)0x80070005);
        public const int SCHED_E_TASK_NEVER_RUN = unchecked((int)0x8004130A);
        public const int SCHED_E_ACCOUNT_INFORMATION_NOT_SET = unchecked((int)0x8004130F);
    }

    /// <summary>The Task Scheduler: work items are the *.job files of $STANDIN_DIR/tasks/.</summary>
    [Guid("148BD52A-A2AB-11CE-B11F-00AA00530503")]
    public class CTaskScheduler : ITaskScheduler
    {
        public void Enum(out IEnumWorkItems items)
        {
            items = new WorkItemEnum(JobFile.ListNames());
        }

        public void Activate(string name, ref Guid iid, out object unknown)
        {
            unknown = null;
            CheckIid(iid);
            string path = JobFile.Find(name);
            if (path == null)
            {
                throw new COMException("The task " + name + " does not exist.", HResult.ERROR_FILE_NOT_FOUND);
            }
            unknown = new CTask(Path.GetFileNameWithoutExtension(path), JobFile.Load(path));
        }

        public void NewWorkItem(string name, ref Guid clsid, ref Guid iid, out object unknown)
        {
            unknown = null;
            if (clsid != typeof(CTask).GUID)
            {
                throw new COMException("Unknown work item class.", HResult.CLASS_E_CLASSNOTAVAILABLE);
            }
            CheckIid(iid);
            JobFile.CheckName(name);
            if (JobFile.Find(name) != null)
            {
                throw new COMException("The task " + name + " already exists.", HResult.ERROR_FILE_EXISTS);
            }
            // Like the real service, the work item is only written by its first Save.
            unknown = new CTask(name, new JobFile());
        }

        public void Delete(string name)
        {
            string path = JobFile.Find(name);
            if (path == null)
            {
                throw new COMException("The task " + name + " does not exist.", HResult.ERROR_FILE_NOT_FOUND);
            }
            // As on Windows, a read-only work item file cannot be deleted.
            if ((File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
            {
                throw new COMException("Access is denied.", HResult.E_ACCESSDENIED);
            }
            File.Delete(path);
        }

        private static void CheckIid(Guid iid)
        {
            if (iid != typeof(ITask).GUID)
            {
                throw new COMException("No such interface.", HResult.E_NOINTERFACE);
            }
        }
    }

    internal class WorkItemEnum : IEnumWorkItems
    {
        private readonly List<string> m_names;
        private int m_next;

        internal WorkItemEnum(List<string> names)
        {
            m_names = names;
        }

        public int Next(uint celt, out IntPtr names, out uint fetched)
        {
            int count = (int)Math.Min((long)celt, (long)(m_names.Count - m_next));
            fetched = (uint)count;
            names = IntPtr.Zero;
            if (count > 0)
            {
                names = Marshal.AllocCoTaskMem(IntPtr.Size * count);
                for (int i = 0; i < count; i++)
                {
                    Marshal.WriteIntPtr(names, i * IntPtr.Size, Marshal.StringToCoTaskMemUni(m_names[m_next++] + JobFile.Extension));
                }
            }
            return (fetched == celt) ? HResult.S_OK : HResult.S_FALSE;
        }
    }

    /// <summary>One work item. Set* change it in memory; Save (through Task) writes its file.</summary>
    [Guid("148BD520-A2AB-11CE-B11F-00AA00530503")]
    public class CTask : ITask
    {
        internal readonly string m_name;
        internal JobFile m_job;

        internal CTask(string name, JobFile job)
        {
            m_name = name;
            m_job = job;
        }

        public void SetApplicationName(string name)
        {
            m_job.ApplicationName = name ?? "";
        }

        public void SetWorkingDirectory(string dir)
        {
            m_job.WorkingDirectory = dir ?? "";
        }

        public void SetParameters(string parameters)
        {
            m_job.Parameters = parameters ?? "";
        }

        /// <summary>
        /// The password argument is ignored and never stored, whereas the real Task Scheduler keeps
        /// the password for a named account with the work item.
        /// </summary>
        public void SetAccountInformation(string account, string password)
        {
            // The empty name is the local system account, which takes no password.
            m_job.AccountName = account ?? "";
        }

        /// <summary>
        /// Records a run in the task's file: the time, and the result of starting the program.
        /// The stand-in starts no program (the task's program is not part of this tree), so the
        /// result recorded is the start failure "file not found", which GetExitCode reports.
        /// </summary>
        public void Run()
        {
            string path = JobFile.Find(m_name);
            if (path == null)
            {
                throw new COMException("The task " + m_name + " has not been saved.", HResult.ERROR_FILE_NOT_FOUND);
            }
            JobFile saved = JobFile.Load(path);
            saved.LastRun = m_job.LastRun = DateTime.Now;
            saved.LastResult = m_job.LastResult = HResult.ERROR_FILE_NOT_FOUND;
            saved.Save(path);
        }

        public void GetStatus(out int status)
        {
            status = (int)m_job.Status(DateTime.Now);
        }

        public void GetMostRecentRunTime(ref SystemTime time)
        {
            time = ToSystemTime(m_job.LastRun);
        }

        public void GetNextRunTime(ref SystemTime time)
        {
            time = ToSystemTime(m_job.NextRun(DateTime.Now));
        }

        public void GetExitCode(out uint exitCode)
        {
            exitCode = (uint)m_job.ExitCode();
        }

        public void GetParameters(out IntPtr parameters)
        {
            parameters = Marshal.StringToCoTaskMemUni(m_job.Parameters);
        }

        public void GetTriggerString(ushort trigger, out IntPtr text)
        {
            if (trigger >= m_job.Triggers.Count)
            {
                throw new COMException("No trigger " + trigger + ".", HResult.E_INVALIDARG);
            }
            text = Marshal.StringToCoTaskMemUni(TriggerText.Describe(m_job.Triggers[trigger]));
        }

        internal void Save()
        {
            JobFile.CheckName(m_name);
            m_job.Save(JobFile.Find(m_name) ?? JobFile.PathOf(m_name));
        }

        private static SystemTime ToSystemTime(DateTime? value)
        {
            SystemTime st = new SystemTime();
            if (value.HasValue)
            {
                DateTime t = value.Value;
                st.Year = (ushort)t.Year;
                st.Month = (ushort)t.Month;
                st.Day = (ushort)t.Day;
                st.Hour = (ushort)t.Hour;
                st.Minute = (ushort)t.Minute;
                st.Second = (ushort)t.Second;
                st.Milliseconds = (ushort)t.Millisecond;
            }
            return st;
        }
    }
}
