using System;
using Galnelin.Miscellaneous.N490007;

namespace Galnelin.Miscellaneous.N490003
{
    /// <summary>
    /// A schedule that runs at a start time and after every interval from it.
    /// </summary>
    public class Periodic : ScheduleBase
    {
        private DateTime start;
        private TimeSpan interval;

        public Periodic() : base(ScheduleType.Periodic)
        {
        }

        public DateTime Start { get { return start; } set { start = value; } }

        public TimeSpan Interval { get { return interval; } set { interval = value; } }

        internal override void Write(ByteWriter bw)
        {
            bw.WriteLong(start.Ticks);
            bw.WriteLong(interval.Ticks);
        }

        internal override void Read(ByteReader br)
        {
            start = new DateTime(br.ReadLong());
            interval = new TimeSpan(br.ReadLong());
        }

        /// <summary>
        /// The first of start, start + interval, start + 2 intervals, ... that is not yet past.
        /// </summary>
        public override DateTime[] NextDates()
        {
            long passed = Math.Max(0, ((DateTime.Now - start).Ticks + interval.Ticks - 1) / interval.Ticks);
            return new DateTime[] { start.AddTicks(passed * interval.Ticks) };
        }
    }
}
