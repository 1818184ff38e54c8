// Stand-in for the Task Scheduler's work item files (the *.job files of the Tasks folder): one plain
// text file per task in $STANDIN_DIR/tasks/<name>.job, read and written by the stand-in interop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace MTaskScheduler
{
    /// <summary>
    /// One task as kept on disk. Lines are "Key=Value":
    ///   Application, WorkingDirectory, Parameters, Account (absent until set),
    ///   Trigger (once per trigger: type;begin y-m-d;start h:m;end y-m-d;duration;interval;flags;
    ///            random;w0,w1,w2 = the three words of the trigger-type union),
    ///   LastRun (yyyy-MM-dd HH:mm:ss, absent until the first run), LastResult (0x HRESULT or exit code).
    /// Lines starting with '#' are comments (the trigger text is written there for the reader).
    /// </summary>
    internal class JobFile
    {
        public const string Extension = ".job";

        public string ApplicationName = "";
        public string WorkingDirectory = "";
        public string Parameters = "";
        public string AccountName;
        public List<TaskTrigger> Triggers = new List<TaskTrigger>();
        public DateTime? LastRun;
        public int LastResult;

        public static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("STANDIN_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".standin");
                }
                return Path.Combine(dir, "tasks");
            }
        }

        /// <summary>Task names are file names: the characters Windows forbids there are refused.</summary>
        public static void CheckName(string name)
        {
            // Control characters (codes 1 to 31), which Windows also refuses in file names, pass
            // this check.
            if (string.IsNullOrEmpty(name) || name.IndexOfAny("\\/:*?\"<>|".ToCharArray()) >= 0)
            {
                throw new COMException("Invalid task name '" + name + "'.", HResult.E_INVALIDARG);
            }
        }

        public static string PathOf(string name)
        {
            return Path.Combine(Folder, name + Extension);
        }

        public static List<string> ListNames()
        {
            List<string> names = new List<string>();
            if (Directory.Exists(Folder))
            {
                foreach (string file in Directory.GetFiles(Folder, "*" + Extension))
                {
                    names.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }

        /// <summary>The file of a task (names compare case-insensitively, as on Windows), or null.</summary>
        public static string Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.EndsWith(Extension, StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - Extension.Length);
            }
            foreach (string known in ListNames())
            {
                if (string.Equals(known, name, StringComparison.OrdinalIgnoreCase))
                {
                    return PathOf(known);
                }
            }
            return null;
        }

        public static JobFile Load(string path)
        {
            JobFile job = new JobFile();
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (line.StartsWith("#") || eq < 0)
                {
                    continue;
                }
                string key = line.Substring(0, eq);
                string value = Unescape(line.Substring(eq + 1));
                switch (key)
                {
                    case "Application": job.ApplicationName = value; break;
                    case "WorkingDirectory": job.WorkingDirectory = value; break;
                    case "Parameters": job.Parameters = value; break;
                    case "Account": job.AccountName = value; break;
                    case "Trigger": job.Triggers.Add(ParseTrigger(value)); break;
                    case "LastRun":
                        job.LastRun = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        break;
                    case "LastResult":
                        job.LastResult = (int)Convert.ToUInt32(value, 16);
                        break;
                }
            }
            return job;
        }

        public void Save(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("# Task Scheduler stand-in: one scheduled task\n");
            sb.Append("Application=").Append(Escape(ApplicationName)).Append('\n');
            sb.Append("WorkingDirectory=").Append(Escape(WorkingDirectory)).Append('\n');
            sb.Append("Parameters=").Append(Escape(Parameters)).Append('\n');
            if (AccountName != null)
            {
                sb.Append("Account=").Append(Escape(AccountName)).Append('\n');
            }
            foreach (TaskTrigger t in Triggers)
            {
                sb.Append("# ").Append(TriggerText.Describe(t)).Append('\n');
                sb.Append("Trigger=").Append(FormatTrigger(t)).Append('\n');
            }
            if (LastRun.HasValue)
            {
                sb.Append("LastRun=").Append(LastRun.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\n');
                sb.Append("LastResult=0x").Append(LastResult.ToString("X8")).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString());
        }

        public DateTime? NextRun(DateTime now)
        {
            DateTime? next = null;
            foreach (TaskTrigger t in Triggers)
            {
                DateTime? n = TriggerText.NextRun(t, now);
                if (n.HasValue && (!next.HasValue || n.Value < next.Value))
                {
                    next = n;
                }
            }
            return next;
        }

        public TaskStatus Status(DateTime now)
        {
            if (Triggers.Count == 0)
            {
                return TaskStatus.No_Valid_Triggers;
            }
            bool timeTrigger = false;
            foreach (TaskTrigger t in Triggers)
            {
                timeTrigger |= t.Type <= TaskTriggerType.TIME_TRIGGER_MONTHLYDOW;
            }
            if (!timeTrigger)
            {
                return TaskStatus.Event_Trigger;
            }
            if (!NextRun(now).HasValue)
            {
                return TaskStatus.No_More_Runs;
            }
            return LastRun.HasValue ? TaskStatus.Ready : TaskStatus.Has_Not_Run;
        }

        /// <summary>The last run's exit code; throws when the task never ran or its start failed.</summary>
        public int ExitCode()
        {
            if (!LastRun.HasValue)
            {
                throw new COMException("The task has never run.", HResult.SCHED_E_TASK_NEVER_RUN);
            }
            if (LastResult < 0)
            {
                throw new COMException("The task's program could not be started.", LastResult);
            }
            return LastResult;
        }

        private static string FormatTrigger(TaskTrigger t)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0};{1}-{2}-{3};{4}:{5};{6}-{7}-{8};{9};{10};{11};{12};{13},{14},{15}",
                t.Type, t.BeginYear, t.BeginMonth, t.BeginDay, t.StartHour, t.StartMinute,
                t.EndYear, t.EndMonth, t.EndDay, t.MinutesDuration, t.MinutesInterval, t.Flags,
                t.RandomMinutesInterval, t.Data.monthlyDOW.WhichWeek, t.Data.monthlyDOW.DaysOfTheWeek,
                t.Data.monthlyDOW.Months);
        }

        private static TaskTrigger ParseTrigger(string value)
        {
            string[] f = value.Split(';');
            string[] begin = f[1].Split('-');
            string[] start = f[2].Split(':');
            string[] end = f[3].Split('-');
            string[] data = f[8].Split(',');
            TaskTrigger t = new TaskTrigger();
            t.TriggerSize = (ushort)Marshal.SizeOf(typeof(TaskTrigger));
            t.Type = (TaskTriggerType)Enum.Parse(typeof(TaskTriggerType), f[0]);
            t.BeginYear = ushort.Parse(begin[0]);
            t.BeginMonth = ushort.Parse(begin[1]);
            t.BeginDay = ushort.Parse(begin[2]);
            t.StartHour = ushort.Parse(start[0]);
            t.StartMinute = ushort.Parse(start[1]);
            t.EndYear = ushort.Parse(end[0]);
            t.EndMonth = ushort.Parse(end[1]);
            t.EndDay = ushort.Parse(end[2]);
            t.MinutesDuration = uint.Parse(f[4]);
            t.MinutesInterval = uint.Parse(f[5]);
            t.Flags = uint.Parse(f[6]);
            t.RandomMinutesInterval = ushort.Parse(f[7]);
            t.Data.monthlyDOW.WhichWeek = ushort.Parse(data[0]);
            t.Data.monthlyDOW.DaysOfTheWeek = ushort.Parse(data[1]);
            t.Data.monthlyDOW.Months = ushort.Parse(data[2]);
            return t;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : (c == 'r' ? '\r' : c));
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
