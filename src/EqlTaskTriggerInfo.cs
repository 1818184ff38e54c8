using System;
using System.Runtime.InteropServices;
using ValvoRa.Properties;
using MTaskScheduler;

namespace ValvoRa
{
    /// <summary>
    /// This class contains a TaskTrigger and its methods. It wraps the native
    /// Task Scheduler TASK_TRIGGER structure.
    /// </summary>
    public class EqlTaskTriggerInfo
    {
        /// <summary>
        /// A cloneable interface.
        /// </summary>
        public interface ICloneable
        {
            object Clone();
        }

        // The TaskTrigger structure.
        private TaskTrigger m_taskTrigger;
        
        /// <summary>
        /// Initializes the class from a TaskTrigger structure.
        /// </summary>
        /// <param name="taskTrigger"></param>
        public EqlTaskTriggerInfo(TaskTrigger taskTrigger)
        {
            this.m_taskTrigger = new TaskTrigger();

            this.DeepCopyTaskTriggerData(taskTrigger);
        }

        /// <summary>
        /// Initializes the class with some nominal data.
        /// </summary>
        public EqlTaskTriggerInfo()
        {
            this.m_taskTrigger = new TaskTrigger();
            System.DateTime start = System.DateTime.Now.AddMinutes(5);
            // TriggerSize must hold the marshalled size of the struct, in the form the native
            // structure expects.
            m_taskTrigger.TriggerSize = (ushort)Marshal.SizeOf(m_taskTrigger);
            m_taskTrigger.BeginYear = (ushort)start.Year;
            m_taskTrigger.BeginMonth = (ushort)start.Month;
            m_taskTrigger.BeginDay = (ushort)start.Day;
            m_taskTrigger.StartHour = (ushort)start.Hour;
            m_taskTrigger.StartMinute = (ushort)start.Minute;
            Daily daily = new Daily();
            daily.DaysInterval = 1;
            m_taskTrigger.Type = TaskTriggerType.TIME_TRIGGER_DAILY;
            // The default is a trigger that runs every day.
            m_taskTrigger.Data.daily = daily;
        }

        /// <summary>
        /// Deep clones this class. 
        /// </summary>
        /// <returns>a clone of this class</returns>
        public EqlTaskTriggerInfo Clone()
        {
            // The default constructor fills nominal values, which the deep copy below then
            // overwrites.
            EqlTaskTriggerInfo taskTrigger = new EqlTaskTriggerInfo();
            taskTrigger.m_taskTrigger = new TaskTrigger();
            taskTrigger.DeepCopyTaskTriggerData(this.m_taskTrigger);

            return taskTrigger;
        }

        /// <summary>
        /// Copies the internal TaskTrigger structure to another.
        /// </summary>
        /// <param name="taskTrigger">the TaskTrigger struct to copy</param>
        private void DeepCopyTaskTriggerData(TaskTrigger taskTrigger)
        {
            m_taskTrigger.TriggerSize = taskTrigger.TriggerSize;
            m_taskTrigger.BeginYear = taskTrigger.BeginYear;
            m_taskTrigger.BeginMonth = taskTrigger.BeginMonth;
            m_taskTrigger.BeginDay = taskTrigger.BeginDay;
            m_taskTrigger.EndYear = taskTrigger.EndYear;
            m_taskTrigger.EndMonth = taskTrigger.EndMonth;
            m_taskTrigger.EndDay = taskTrigger.EndDay;
            m_taskTrigger.StartHour = taskTrigger.StartHour;
            m_taskTrigger.StartMinute = taskTrigger.StartMinute;
            m_taskTrigger.MinutesDuration = taskTrigger.MinutesDuration;
            m_taskTrigger.MinutesInterval = taskTrigger.MinutesInterval;
            m_taskTrigger.Flags = taskTrigger.Flags;
            m_taskTrigger.RandomMinutesInterval = taskTrigger.RandomMinutesInterval;
            m_taskTrigger.Type = taskTrigger.Type;
            // Every member of the Data union is copied regardless of Type. They share storage, so
            // the last write decides the stored bytes for overlapping fields.
            m_taskTrigger.Data.daily.DaysInterval = taskTrigger.Data.daily.DaysInterval;
            m_taskTrigger.Data.weekly.DaysOfTheWeek = taskTrigger.Data.weekly.DaysOfTheWeek;
            m_taskTrigger.Data.weekly.WeeksInterval = taskTrigger.Data.weekly.WeeksInterval;
            m_taskTrigger.Data.monthlyDate.Days = taskTrigger.Data.monthlyDate.Days;
            m_taskTrigger.Data.monthlyDate.Months = taskTrigger.Data.monthlyDate.Months;
            m_taskTrigger.Data.monthlyDOW.DaysOfTheWeek = taskTrigger.Data.monthlyDOW.DaysOfTheWeek;
            m_taskTrigger.Data.monthlyDOW.Months = taskTrigger.Data.monthlyDOW.Months;
            m_taskTrigger.Data.monthlyDOW.WhichWeek = taskTrigger.Data.monthlyDOW.WhichWeek;
        }

        /// <summary>
        /// Gets or sets the TaskTrigger structure.
        /// </summary>
        public TaskTrigger TaskTrigger
        {
            get { return m_taskTrigger; }
            // The struct is copied by value, so changes to the caller's copy later do not affect
            // this trigger.
            set { this.m_taskTrigger = value; }
        }

        /// <summary>
        /// Gets or sets the type of this TaskTrigger.
        /// </summary>
        public TaskTriggerType Type
        {
            get { return this.m_taskTrigger.Type; }
            set { this.m_taskTrigger.Type = value; }
        }

        /// <summary>
        /// Gets or sets a weekly data structure to set this trigger to a weekly trigger, or
        /// 0 if this is not a weekly trigger.
        /// </summary>
        public Weekly Weekly
        {
            get { return this.m_taskTrigger.Data.weekly; }
            set { this.m_taskTrigger.Data.weekly = value;  }
        }

        /// <summary>
        /// Gets or sets a daily data structure to set this trigger to a daily trigger, or
        /// 0 if this is not a daily trigger.
        /// </summary>
        public Daily Daily
        {
            get { return this.m_taskTrigger.Data.daily; }
            set { this.m_taskTrigger.Data.daily = value; }
        }

        /// <summary>
        /// Gets or sets a monthly data structure to set this trigger to a monthly by date
        /// trigger, or 0 if this is not a monthly date trigger.
        /// </summary>
        public MonthlyDate MonthlyDate
        {
            get { return this.m_taskTrigger.Data.monthlyDate; }
            set { this.m_taskTrigger.Data.monthlyDate = value; }
        }

        /// <summary>
        /// Gets or sets a monthly data structure to set this trigger to a monthly by day of week 
        /// trigger, or 0 if this is not a monthly day of week trigger.
        /// </summary>
        public MonthlyDOW MonthlyDOW
        {
            get { return this.m_taskTrigger.Data.monthlyDOW; }
            set { this.m_taskTrigger.Data.monthlyDOW = value; }
        }

        /// <summary>
        /// Sets the time this task starts.
        /// </summary>
        /// <param name="hour">the hour it will start.  0 - 23</param>
        /// <param name="minute">the minute it will start.  0 - 59</param>
        public void SetStartTime(ushort hour, ushort minute)
        {
            // ushort is never below zero, so only values above the upper limit fall back.
            if ((hour < 0) || (hour > 23))
            {
                DateTime now = System.DateTime.Now;
                hour = Convert.ToUInt16(now.Hour);
            }
            if ((minute < 0) || (minute > 59))
            {
                minute = Convert.ToUInt16(System.DateTime.Now.AddMinutes(5).Minute);
            }

            this.m_taskTrigger.StartHour =  hour;
            this.m_taskTrigger.StartMinute = minute;
        }

        /// <summary>
        /// Sets the start time from a datetime struct.
        /// </summary>
        /// <param name="time">the desired time</param>
        public void SetStartTime(System.DateTime time) 
        {
            SetStartTime(Convert.ToUInt16(time.Hour), Convert.ToUInt16(time.Minute));
        }

        /// <summary>
        /// Sets the start date from a datetime struct.
        /// </summary>
        /// <param name="date">the desired date</param>
        public void SetStartDate(System.DateTime date)
        {
            this.m_taskTrigger.BeginDay = Convert.ToUInt16(date.Day);
            this.m_taskTrigger.BeginMonth = Convert.ToUInt16(date.Month);
            this.m_taskTrigger.BeginYear = Convert.ToUInt16(date.Year);
        }

        /// <summary>
        /// Gets or sets the beginning date of this trigger as DateTime.
        /// </summary>
        public System.DateTime BeginDate
        {
            get
            {
                // Combines the begin date with the start time, so this returns the same value as
                // StartTime.
                return new System.DateTime(this.m_taskTrigger.BeginYear,
                                    this.m_taskTrigger.BeginMonth,
                                    this.m_taskTrigger.BeginDay,
                                    this.m_taskTrigger.StartHour,
                                    this.m_taskTrigger.StartMinute,
                                    0);
            }
            set
            {
                this.m_taskTrigger.BeginDay = Convert.ToUInt16(value.Day);
                this.m_taskTrigger.BeginMonth = Convert.ToUInt16(value.Month);
                // Only the date is set. The start time is left unchanged.
                this.m_taskTrigger.BeginYear = Convert.ToUInt16(value.Year);          
      }
        }

        /// <summary>
        /// Gets or sets the beggining time of this trigger in DateTime format.
        /// </summary>
        public System.DateTime StartTime
        {
            get
            {
                return new System.DateTime(this.m_taskTrigger.BeginYear,
                                    this.m_taskTrigger.BeginMonth,
                                    this.m_taskTrigger.BeginDay,
                                    this.m_taskTrigger.StartHour,
                                    this.m_taskTrigger.StartMinute,
                                    0);
            }
            set
            {
                m_taskTrigger.StartHour = Convert.ToUInt16(value.Hour);
                m_taskTrigger.StartMinute = Convert.ToUInt16(value.Minute);
            }
        }

        /// <summary>
        /// Gets or sets the task ending date if one exists.
        /// </summary>
        public System.DateTime EndDate
        {
            get
            {
                // Throws if the end date fields are zero. Check HasEndDate first.
                return new System.DateTime(m_taskTrigger.EndYear, m_taskTrigger.EndMonth, m_taskTrigger.EndDay);
            }
            set
            {
                m_taskTrigger.EndDay = Convert.ToUInt16(value.Day);
                m_taskTrigger.EndMonth = Convert.ToUInt16(value.Month);
                m_taskTrigger.EndYear = Convert.ToUInt16(value.Year);
            }
        }

        /// <summary>
        /// Gets or sets the number of minutes this trigger exists for.
        /// </summary>
        public uint MinutesDuration
        {
            get
            {
                return m_taskTrigger.MinutesDuration;
            }
            set
            {
                this.m_taskTrigger.MinutesDuration = value;
            }
        }

        /// <summary>
        /// Gets or sets the minutes interval between when this trigger occurs.
        /// </summary>
        public uint MinutesInterval
        {
            get
            {
                return m_taskTrigger.MinutesInterval;
            }
            set
            {
                this.m_taskTrigger.MinutesInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the bitwise flags that are set on this trigger.
        /// </summary>
        public uint Flags
        {
            get
            {
                return m_taskTrigger.Flags;
            }
            set
            {
                this.m_taskTrigger.Flags = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating if this trigger should end at a certain time or no.
        /// </summary>
        public bool HasEndDate
        {
            get
            {
                return ((Flags & (uint)_TASK_TRIGGER_FLAG.TASK_TRIGGER_FLAG_HAS_END_DATE) == (uint)_TASK_TRIGGER_FLAG.TASK_TRIGGER_FLAG_HAS_END_DATE);
            }
            set
            {
                if (value == true)
                    Flags |= (uint)_TASK_TRIGGER_FLAG.TASK_TRIGGER_FLAG_HAS_END_DATE;
                else
                    Flags &= ~(uint)_TASK_TRIGGER_FLAG.TASK_TRIGGER_FLAG_HAS_END_DATE;
            }
        }

        /// <summary>
        /// Gets a boolean indicating if this task has repeat information specified.
        /// </summary>
        public bool HasRepeatInfo
        {
            get
            {
                // Repeating needs both a positive interval and a nonzero duration.
                return ((m_taskTrigger.MinutesInterval > 0) && (m_taskTrigger.MinutesDuration != 0));
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether this interval is specified in terms of hours or not.
        /// </summary>
        public bool IsIntervalInHours
        {
            get
            {
                // True whenever the interval is a whole multiple of 60 minutes, zero included. For
                // example, 120 gives true and 90 gives false.
                return m_taskTrigger.MinutesInterval == (m_taskTrigger.MinutesInterval / 60) * 60;
            }
        }

        /// <summary>
        /// Converts a bitmask from 0 - 31 to a bitmask from 1 - 32 representative of days.
        /// </summary>
        /// <param name="mask">an integer representing a bitmask</param>
        /// <returns>an integer array containing the indices of the trigger</returns>
        public static int[] MaskToIndices(int mask)
        {
            // The first pass counts set bits to size the array, and the second fills it. A mask of
            // 0b101 gives [1, 3].
            int numBits = 0;
            // A negative mask stops at once, because the shift keeps the sign, and the result is
            // empty.
            for (int bit = 0; (mask >> bit) > 0; bit++)
                numBits += ((1) & (mask >> bit));
            int[] indices = new int[numBits];
            numBits = 0;
            for(int bit = 0; (mask >> bit) > 0; bit++)
                if (((1) & (mask >> bit)) == 1)
                    indices[numBits++] = bit + 1;
            return indices;
        }

        /// <summary>
        /// Takes an array of integers and converts it to a bitwise representation.
        /// </summary>
        /// <param name="indices">the integer array to convert</param>
        /// <returns>the mask</returns>
        public static int IndicesToMask(int[] indices)
        {
            int mask = 0;
            foreach (int indice in indices)
            {
                // Only days 1 to 31 are accepted, so bit 31, the sign bit, is never set.
                if ((indice < 1) || (indice > 31))
                {
                    throw new ArgumentException(Resources.MSG_ERR_DAYS);
                }
                mask |= (1 << (indice - 1));
            }
            return mask;
        }
    }
}
