// Stand-in for what the Task Scheduler computes from a TASK_TRIGGER: its text (ITask.GetTriggerString)
// and its next run time (ITask.GetNextRunTime), both from the trigger's fields alone.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MTaskScheduler
{
    internal static class TriggerText
    {
        private static readonly string[] s_dayNames = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
        private static readonly string[] s_weekNames = { "", "first", "second", "third", "fourth", "last" };

        public static string Describe(TaskTrigger t)
        {
            switch (t.Type)
            {
                case TaskTriggerType.EVENT_TRIGGER_ON_IDLE:
                    return "When idle";
                case TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART:
                    return "At system startup";
                case TaskTriggerType.EVENT_TRIGGER_AT_LOGON:
                    return "At logon";
            }

            // Times are written as 24-hour hh:mm, and dates (through Date) as year-month-day, both
            // in the invariant culture. The Task Scheduler's own trigger text follows the user's
            // locale and language instead.
            string time = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", t.StartHour, t.StartMinute);
            string text;
            if (t.MinutesInterval > 0 && t.MinutesDuration > 0)
            {
                text = "Every " + Minutes(t.MinutesInterval) + " from " + time + " for a duration of " + Minutes(t.MinutesDuration);
            }
            else
            {
                text = "At " + time;
            }

            switch (t.Type)
            {
                case TaskTriggerType.TIME_TRIGGER_ONCE:
                    return text + " on " + Date(t.BeginYear, t.BeginMonth, t.BeginDay);
                case TaskTriggerType.TIME_TRIGGER_DAILY:
                    text += (t.Data.daily.DaysInterval <= 1) ? " every day" : " every " + t.Data.daily.DaysInterval + " days";
                    break;
                case TaskTriggerType.TIME_TRIGGER_WEEKLY:
                    text += " every " + Days(t.Data.weekly.DaysOfTheWeek) + " of every " +
                        ((t.Data.weekly.WeeksInterval <= 1) ? "week" : t.Data.weekly.WeeksInterval + " weeks");
                    break;
                case TaskTriggerType.TIME_TRIGGER_MONTHLYDATE:
                    text += " on day " + DayNumbers(t.Data.monthlyDate.Days) + " of " + Months(t.Data.monthlyDate.Months);
                    break;
                case TaskTriggerType.TIME_TRIGGER_MONTHLYDOW:
                    ushort week = t.Data.monthlyDOW.WhichWeek;
                    text += " on the " + ((week >= 1 && week <= 5) ? s_weekNames[week] : week.ToString()) + " " +
                        Days(t.Data.monthlyDOW.DaysOfTheWeek) + " of " + Months(t.Data.monthlyDOW.Months);
                    break;
            }
            text += ", starting " + Date(t.BeginYear, t.BeginMonth, t.BeginDay);
            if ((t.Flags & (uint)_TASK_TRIGGER_FLAG.TASK_TRIGGER_FLAG_HAS_END_DATE) != 0)
            {
                text += ", ending " + Date(t.EndYear, t.EndMonth, t.EndDay);
            }
            return text;
        }

        /// <summary>The first run strictly after 'after', or null when the trigger runs no more.</summary>
        public static DateTime? NextRun(TaskTrigger t, DateTime after)
        {
            // The trigger's disabled flag is not checked here, so a disabled trigger still gives a
            // next run time. The Task Scheduler does not fire a disabled trigger.
            if (t.Type > TaskTriggerType.TIME_TRIGGER_MONTHLYDOW)
            {
                return null;
            }
            DateTime begin;
            DateTime end = DateTime.MaxValue;
            try
            {
                begin = new DateTime(t.BeginYear, t.BeginMonth, t.BeginDay);
                if ((t.Flags & (uint)_TASK_TRIGGER_FLAG.TASK_TRIGGER_FLAG_HAS_END_DATE) != 0)
                {
                    end = new DateTime(t.EndYear, t.EndMonth, t.EndDay).AddDays(1);
                }
            }
            catch (ArgumentException)
            {
                return null;
            }

            bool repeats = t.MinutesInterval > 0 && t.MinutesDuration > 0;
            // A repetition may run past midnight, so the days whose repetitions can still reach
            // 'after' are looked at too.
            DateTime day = after.AddMinutes(repeats ? -(double)t.MinutesDuration : 0).Date;
            if (day < begin)
            {
                day = begin;
            }
            // Eight years cover every pattern (the 29th of February included).
            for (DateTime last = day.AddYears(8); day <= last && day < end; day = day.AddDays(1))
            {
                if (!RunsOn(t, begin, day))
                {
                    continue;
                }
                DateTime start = day.AddHours(t.StartHour).AddMinutes(t.StartMinute);
                for (uint offset = 0; ; offset += t.MinutesInterval)
                {
                    DateTime run = start.AddMinutes(offset);
                    if (run >= end)
                    {
                        break;
                    }
                    if (run > after)
                    {
                        return run;
                    }
                    if (!repeats || offset + t.MinutesInterval >= t.MinutesDuration)
                    {
                        break;
                    }
                }
                if (t.Type == TaskTriggerType.TIME_TRIGGER_ONCE)
                {
                    break;
                }
            }
            return null;
        }

        private static bool RunsOn(TaskTrigger t, DateTime begin, DateTime day)
        {
            int dayBit = 1 << (int)day.DayOfWeek;
            int monthBit = 1 << (day.Month - 1);
            switch (t.Type)
            {
                case TaskTriggerType.TIME_TRIGGER_ONCE:
                    return day == begin;
                case TaskTriggerType.TIME_TRIGGER_DAILY:
                    return (day - begin).Days % Math.Max(1, (int)t.Data.daily.DaysInterval) == 0;
                case TaskTriggerType.TIME_TRIGGER_WEEKLY:
                    // Weeks are counted from the week (Sunday to Saturday) holding the begin date.
                    int week = (day - begin.AddDays(-(int)begin.DayOfWeek)).Days / 7;
                    return (t.Data.weekly.DaysOfTheWeek & dayBit) != 0 &&
                        week % Math.Max(1, (int)t.Data.weekly.WeeksInterval) == 0;
                case TaskTriggerType.TIME_TRIGGER_MONTHLYDATE:
                    return (t.Data.monthlyDate.Months & monthBit) != 0 &&
                        (t.Data.monthlyDate.Days & (1u << (day.Day - 1))) != 0;
                case TaskTriggerType.TIME_TRIGGER_MONTHLYDOW:
                    int which = t.Data.monthlyDOW.WhichWeek;
                    bool weekMatches = (which == (int)WhichWeek.LastWeek)
                        ? day.AddDays(7).Month != day.Month
                        : (day.Day - 1) / 7 + 1 == which;
                    return (t.Data.monthlyDOW.Months & monthBit) != 0 &&
                        (t.Data.monthlyDOW.DaysOfTheWeek & dayBit) != 0 && weekMatches;
            }
            return false;
        }

        private static string Minutes(uint minutes)
        {
            return (minutes % 60 == 0) ? (minutes / 60) + " hour(s)" : minutes + " minute(s)";
        }

        private static string Date(int year, int month, int day)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0000}-{1:00}-{2:00}", year, month, day);
        }

        private static string Days(int mask)
        {
            List<string> days = new List<string>();
            for (int i = 0; i < 7; i++)
            {
                if ((mask & (1 << i)) != 0)
                {
                    days.Add(s_dayNames[i]);
                }
            }
            return (days.Count == 0) ? "no day" : string.Join(", ", days.ToArray());
        }

        private static string DayNumbers(uint mask)
        {
            List<string> days = new List<string>();
            for (int i = 0; i < 31; i++)
            {
                if ((mask & (1u << i)) != 0)
                {
                    days.Add((i + 1).ToString(CultureInfo.InvariantCulture));
                }
            }
            return (days.Count == 0) ? "none" : string.Join(", ", days.ToArray());
        }

        private static string Months(int mask)
        {
            if ((mask & 0xFFF) == 0xFFF)
            {
                return "every month";
            }
            List<string> months = new List<string>();
            for (int i = 0; i < 12; i++)
            {
                if ((mask & (1 << i)) != 0)
                {
                    months.Add(CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames[i]);
                }
            }
            return (months.Count == 0) ? "no month" : string.Join(", ", months.ToArray());
        }
    }
}
