/*
 * Checks the schedule kinds on their own. Each kind must serialize to text that
 * ScheduleBase.Create turns back into the same kind and the same text, and Recurring.NextDates
 * must give the expected next run day. New builds a Recurring with a period and kind, Created
 * rewrites the creation day stored in the serialized bytes, and Day maps a date's weekday onto the
 * WeekDay flags. NextDays builds its cases relative to today, so each expected value is a day
 * offset that the theory turns into a date.
 */
using System;
using Galnelin.Miscellaneous.N490003;
using Xunit;

namespace Galnelin.Schedules.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void EachKindIsCreatedAgainFromItsTextAndAnUnknownTagGivesNull()
        {
            // The casts below rely on Recurrence already being the nested kind chosen by the
            // RecurranceType that New set.
            Recurring daily = New(RecurrenceType.Daily, 2);
            ((Recurring.Daily)daily.Recurrence).AllowWeekends = true;
            Recurring weekly = New(RecurrenceType.Weekly, 3);
            // EndDateType is set before End is cast, since End is expected to take the matching
            // kind once the type is set.
            weekly.EndDateType = EndDateType.Occurrences;
            ((Recurring.Occurrences)weekly.End).Occurrence = 5;
            ((Recurring.Weekly)weekly.Recurrence).WeekDays = WeekDay.Monday | WeekDay.Sunday;
            Recurring monthly = New(RecurrenceType.Monthly, 4);
            monthly.EndDateType = EndDateType.EndDate;
            ((Recurring.EndDate)monthly.End).Date = new DateTime(2031, 7, 8, 9, 10, 11);
            ((Recurring.Monthly)monthly.Recurrence).MonthDayDate = new[] { 17 };
            Recurring yearly = New(RecurrenceType.Yearly, 5);
            ((Recurring.Yearly)yearly.Recurrence).MonthDayDate = 29;
            ((Recurring.Yearly)yearly.Recurrence).MonthNumber = 2;
            // One of every kind. The daily one goes through Created so that a creation day other
            // than today also survives the round trip, and the yearly one uses day 29 of month 2.
            ScheduleBase[] schedules =
            {
                new Demand(),
                new MultiShot { Times = new[] { new DateTime(2030, 1, 2, 8, 0, 0), new DateTime(2031, 3, 4) } },
                new Periodic { Start = new DateTime(2020, 5, 6, 7, 0, 0), Interval = TimeSpan.FromHours(6) },
                Created(daily, 9), weekly, monthly, yearly
            };

            foreach (ScheduleBase schedule in schedules)
            {
                // Serializing the parsed copy again must give identical text, which checks that
                // every stored field came back, not just the type.
                ScheduleBase back = ScheduleBase.Create(schedule.Serialize());
                Assert.IsType(schedule.GetType(), back);
                Assert.Equal(schedule.Serialize(), back.Serialize());
            }
            // A text holding only the four bytes of the int 9 as its tag matches no kind, and
            // Create gives null instead of throwing.
            Assert.Null(ScheduleBase.Create(Convert.ToBase64String(BitConverter.GetBytes(9))));
        }

        public static TheoryData<Recurring, int> NextDays()
        {
            DateTime today = DateTime.Today;
            TheoryData<Recurring, int> data = new TheoryData<Recurring, int>();
            Recurring everyday = New(RecurrenceType.Daily, 1);
            ((Recurring.Daily)everyday.Recurrence).AllowWeekends = true;
            data.Add(everyday, 0);
            // Without weekends, a daily schedule runs today on a weekday; on Saturday the next run
            // is two days later, on Sunday one day later.
            data.Add(New(RecurrenceType.Daily, 1), today.DayOfWeek == DayOfWeek.Saturday ? 2 : today.DayOfWeek == DayOfWeek.Sunday ? 1 : 0);
            Recurring otherday = New(RecurrenceType.Daily, 2);
            ((Recurring.Daily)otherday.Recurrence).AllowWeekends = true;
            // Period 2 created yesterday: runs fall on yesterday, tomorrow and so on, so the next
            // is in 1 day.
            data.Add(Created(otherday, 1), 1);
            // A period below 1 runs on no day.
            data.Add(Created(New(RecurrenceType.Daily, 0), 1), -1);

            Recurring weekly = New(RecurrenceType.Weekly, 1);
            ((Recurring.Weekly)weekly.Recurrence).WeekDays = Day(today.AddDays(5)) | Day(today.AddDays(3));
            // With two weekdays ticked, the nearer one, three days out, is expected.
            data.Add(weekly, 3);
            Recurring otherweek = New(RecurrenceType.Weekly, 2);
            ((Recurring.Weekly)otherweek.Recurrence).WeekDays = Day(today);
            // Every second week from a creation exactly a week ago makes this week the off week,
            // so today's weekday next comes in 7 days.
            data.Add(Created(otherweek, 7), 7);

            Recurring monthly = New(RecurrenceType.Monthly, 1);
            ((Recurring.Monthly)monthly.Recurrence).MonthDayDate = new[] { today.AddDays(1).Day };
            // The day number of tomorrow gives a run in 1 day.
            data.Add(monthly, 1);
            Recurring yearly = New(RecurrenceType.Yearly, 1);
            ((Recurring.Yearly)yearly.Recurrence).MonthDayDate = today.AddDays(1).Day;
            ((Recurring.Yearly)yearly.Recurrence).MonthNumber = today.AddDays(1).Month;
            data.Add(yearly, 1);

            foreach (int count in new[] { 3, 4 })
            {
                Recurring occurrences = New(RecurrenceType.Daily, 1);
                ((Recurring.Daily)occurrences.Recurrence).AllowWeekends = true;
                occurrences.EndDateType = EndDateType.Occurrences;
                ((Recurring.Occurrences)occurrences.End).Occurrence = count;
                // Three run days have passed since it was created.
                data.Add(Created(occurrences, 3), count == 3 ? -1 : 0);
            }
            foreach (DateTime last in new[] { today.AddDays(-1), DateTime.Now })
            {
                Recurring ending = New(RecurrenceType.Daily, 1);
                ((Recurring.Daily)ending.Recurrence).AllowWeekends = true;
                ending.EndDateType = EndDateType.EndDate;
                ((Recurring.EndDate)ending.End).Date = last;
                // An end date of yesterday is already past, while one of now still allows today's
                // run, since the expectation compares with today's midnight.
                data.Add(ending, last < today ? -1 : 0);
            }
            return data;
        }

        /// <summary>
        /// Days gives the expected run day counted from today, -1 for none.
        /// </summary>
        [Theory]
        [MemberData(nameof(NextDays))]
        public void RecurringGivesItsNextRunDay(Recurring schedule, int days)
        {
            // Each case expects either no date or exactly one, the day offset added to today.
            DateTime[] expected = days < 0 ? new DateTime[0] : new[] { DateTime.Today.AddDays(days) };
            Assert.Equal(expected, schedule.NextDates());
        }

        private static Recurring New(RecurrenceType kind, int period)
        {
            Recurring schedule = new Recurring();
            schedule.Period = period;
            schedule.RecurranceType = kind;
            return schedule;
        }

        /// <summary>
        /// The same schedule as if created the given number of days ago: the creation day is the
        /// first value after the type tag.
        /// </summary>
        private static Recurring Created(Recurring schedule, int daysago)
        {
            // The four bytes of the type tag are skipped and the next eight, the creation day's
            // ticks, are overwritten; for daysago 3 they become the ticks of today minus three
            // days.
            byte[] bytes = Convert.FromBase64String(schedule.Serialize());
            BitConverter.GetBytes(DateTime.Today.AddDays(-daysago).Ticks).CopyTo(bytes, 4);
            return (Recurring)ScheduleBase.Create(Convert.ToBase64String(bytes));
        }

        private static WeekDay Day(DateTime day)
        {
            // Parsing by name relies on WeekDay having a member named like each DayOfWeek value; a
            // Monday gives WeekDay.Monday.
            return (WeekDay)Enum.Parse(typeof(WeekDay), day.DayOfWeek.ToString());
        }
    }
}
