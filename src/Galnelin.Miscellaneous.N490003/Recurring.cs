using System;
using Galnelin.Miscellaneous.N490007;

namespace Galnelin.Miscellaneous.N490003
{
    /// <summary>
    /// How a recurring schedule ends.
    /// </summary>
    public enum EndDateType
    {
        None,
        Occurrences,
        EndDate
    }

    /// <summary>
    /// The unit of a recurring schedule's period.
    /// </summary>
    public enum RecurrenceType
    {
        Daily,
        Weekly,
        Monthly,
        Yearly
    }

    /// <summary>
    /// Days of the week, one bit each (1 shifted by the <see cref="DayOfWeek"/> value).
    /// </summary>
    [Flags]
    public enum WeekDay
    {
        Monday = 1 << (int)DayOfWeek.Monday,
        Tuesday = 1 << (int)DayOfWeek.Tuesday,
        Wednesday = 1 << (int)DayOfWeek.Wednesday,
        Thursday = 1 << (int)DayOfWeek.Thursday,
        Friday = 1 << (int)DayOfWeek.Friday,
        Saturday = 1 << (int)DayOfWeek.Saturday,
        Sunday = 1 << (int)DayOfWeek.Sunday
    }

    /// <summary>
    /// A schedule that runs on the days of a pattern, every Period days, weeks, months or years
    /// counted from the day it was created, until its end rule is met. Its days carry no time of
    /// day.
    /// </summary>
    public class Recurring : ScheduleBase
    {
        /// <summary>
        /// End rule: after this many run days.
        /// </summary>
        public class Occurrences
        {
            private int occurrence;

            public int Occurrence { get { return occurrence; } set { occurrence = value; } }
        }

        /// <summary>
        /// End rule: no run days after this date.
        /// </summary>
        public class EndDate
        {
            private DateTime date;

            public DateTime Date { get { return date; } set { date = value; } }
        }

        /// <summary>
        /// Every Period days; Saturdays and Sundays only when AllowWeekends.
        /// </summary>
        public class Daily
        {
            private bool allowweekends;

            public bool AllowWeekends { get { return allowweekends; } set { allowweekends = value; } }
        }

        /// <summary>
        /// The given days of every Period-th week (weeks start on Monday).
        /// </summary>
        public class Weekly
        {
            private WeekDay weekdays;

            public WeekDay WeekDays { get { return weekdays; } set { weekdays = value; } }

            public bool HasDay(DayOfWeek day)
            {
                return (weekdays & (WeekDay)(1 << (int)day)) != 0;
            }
        }

        /// <summary>
        /// The day MonthDayDate[0] of every Period-th month, or its last day when it is shorter.
        /// </summary>
        public class Monthly
        {
            private int[] monthdaydate;

            public int[] MonthDayDate { get { return monthdaydate; } set { monthdaydate = value; } }
        }

        /// <summary>
        /// The day MonthDayDate of month MonthNumber (1 to 12) of every Period-th year, or the
        /// month's last day when it is shorter.
        /// </summary>
        public class Yearly
        {
            private int monthdaydate;
            private int monthnumber;

            public int MonthDayDate { get { return monthdaydate; } set { monthdaydate = value; } }

            public int MonthNumber { get { return monthnumber; } set { monthnumber = value; } }
        }

        private DateTime created = DateTime.Today;
        private int period;
        private EndDateType enddatetype;
        private object end;
        private RecurrenceType recurrancetype;
        private object recurrence = new Daily();

        public Recurring() : base(ScheduleType.Recurring)
        {
        }

        public int Period { get { return period; } set { period = value; } }

        /// <summary>
        /// Setting it puts a new rule of the matching kind in <see cref="End"/> (none for None).
        /// </summary>
        public EndDateType EndDateType
        {
            get { return enddatetype; }
            set
            {
                enddatetype = value;
                end = value == EndDateType.Occurrences ? new Occurrences() : value == EndDateType.EndDate ? (object)new EndDate() : null;
            }
        }

        /// <summary>
        /// An <see cref="Occurrences"/>, an <see cref="EndDate"/> or null, as EndDateType says.
        /// </summary>
        public object End { get { return end; } }

        /// <summary>
        /// Setting it puts a new pattern of the matching kind in <see cref="Recurrence"/>.
        /// </summary>
        public RecurrenceType RecurranceType
        {
            get { return recurrancetype; }
            set
            {
                recurrancetype = value;
                switch (value)
                {
                    case RecurrenceType.Daily:
                        recurrence = new Daily();
                        break;
                    case RecurrenceType.Weekly:
                        recurrence = new Weekly();
                        break;
                    case RecurrenceType.Monthly:
                        recurrence = new Monthly();
                        break;
                    default:
                        recurrence = new Yearly();
                        break;
                }
            }
        }

        /// <summary>
        /// A <see cref="Daily"/>, <see cref="Weekly"/>, <see cref="Monthly"/> or <see cref="Yearly"/>,
        /// as RecurranceType says.
        /// </summary>
        public object Recurrence { get { return recurrence; } }

        internal override void Write(ByteWriter bw)
        {
            bw.WriteLong(created.Ticks);
            bw.WriteInteger(period);
            bw.WriteInteger((int)enddatetype);
            if (end is Occurrences)
            {
                bw.WriteInteger(((Occurrences)end).Occurrence);
            }
            else if (end is EndDate)
            {
                bw.WriteLong(((EndDate)end).Date.Ticks);
            }
            bw.WriteInteger((int)recurrancetype);
            switch (recurrancetype)
            {
                case RecurrenceType.Daily:
                    bw.WriteInteger(((Daily)recurrence).AllowWeekends ? 1 : 0);
                    break;
                case RecurrenceType.Weekly:
                    bw.WriteInteger((int)((Weekly)recurrence).WeekDays);
                    break;
                case RecurrenceType.Monthly:
                    int[] days = ((Monthly)recurrence).MonthDayDate;
                    bw.WriteInteger(days.Length);
                    foreach (int day in days)
                    {
                        bw.WriteInteger(day);
                    }
                    break;
                default:
                    bw.WriteInteger(((Yearly)recurrence).MonthDayDate);
                    bw.WriteInteger(((Yearly)recurrence).MonthNumber);
                    break;
            }
        }

        internal override void Read(ByteReader br)
        {
            created = new DateTime(br.ReadLong());
            period = br.ReadInteger();
            EndDateType = (EndDateType)br.ReadInteger();
            if (end is Occurrences)
            {
                ((Occurrences)end).Occurrence = br.ReadInteger();
            }
            else if (end is EndDate)
            {
                ((EndDate)end).Date = new DateTime(br.ReadLong());
            }
            RecurranceType = (RecurrenceType)br.ReadInteger();
            switch (recurrancetype)
            {
                case RecurrenceType.Daily:
                    ((Daily)recurrence).AllowWeekends = br.ReadInteger() != 0;
                    break;
                case RecurrenceType.Weekly:
                    ((Weekly)recurrence).WeekDays = (WeekDay)br.ReadInteger();
                    break;
                case RecurrenceType.Monthly:
                    int[] days = new int[br.ReadInteger()];
                    for (int i = 0; i < days.Length; i++)
                    {
                        days[i] = br.ReadInteger();
                    }
                    ((Monthly)recurrence).MonthDayDate = days;
                    break;
                default:
                    ((Yearly)recurrence).MonthDayDate = br.ReadInteger();
                    ((Yearly)recurrence).MonthNumber = br.ReadInteger();
                    break;
            }
        }

        /// <summary>
        /// The next run day on or after today, as a one-element array; empty once the end rule is
        /// met, when Period is below 1 or when no day within Period years matches.
        /// </summary>
        public override DateTime[] NextDates()
        {
            // Run days before today count towards Occurrences.
            int done = 0;
            for (DateTime day = created; period > 0 && day < DateTime.Today.AddDays(366 * period); day = day.AddDays(1))
            {
                if (!Matches(day))
                {
                    continue;
                }
                if (day >= DateTime.Today)
                {
                    if (end is EndDate && day > ((EndDate)end).Date.Date || end is Occurrences && done >= ((Occurrences)end).Occurrence)
                    {
                        break;
                    }
                    return new DateTime[] { day };
                }
                done++;
            }
            return new DateTime[0];
        }

        /// <summary>
        /// Whether the day is in a run period counted from the creation day and fits the pattern.
        /// </summary>
        private bool Matches(DateTime day)
        {
            switch (recurrancetype)
            {
                case RecurrenceType.Daily:
                    return (day - created).Days % period == 0
                        && (((Daily)recurrence).AllowWeekends || day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday);
                case RecurrenceType.Weekly:
                    DateTime monday = created.AddDays(-(((int)created.DayOfWeek + 6) % 7));
                    return (day - monday).Days / 7 % period == 0 && ((Weekly)recurrence).HasDay(day.DayOfWeek);
                case RecurrenceType.Monthly:
                    return (day.Year * 12 + day.Month - created.Year * 12 - created.Month) % period == 0
                        && day.Day == Math.Min(((Monthly)recurrence).MonthDayDate[0], DateTime.DaysInMonth(day.Year, day.Month));
                default:
                    Yearly yearly = (Yearly)recurrence;
                    return (day.Year - created.Year) % period == 0 && day.Month == yearly.MonthNumber
                        && day.Day == Math.Min(yearly.MonthDayDate, DateTime.DaysInMonth(day.Year, day.Month));
            }
        }
    }
}
