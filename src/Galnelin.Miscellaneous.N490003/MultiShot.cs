using System;
using Galnelin.Miscellaneous.N490007;

namespace Galnelin.Miscellaneous.N490003
{
    /// <summary>
    /// A schedule that runs at each of a list of times.
    /// </summary>
    public class MultiShot : ScheduleBase
    {
        private DateTime[] times = new DateTime[0];

        public MultiShot() : base(ScheduleType.Multishot)
        {
        }

        /// <summary>
        /// The run times.
        /// </summary>
        public DateTime[] Times { get { return times; } set { times = value; } }

        internal override void Write(ByteWriter bw)
        {
            bw.WriteInteger(times.Length);
            foreach (DateTime time in times)
            {
                bw.WriteLong(time.Ticks);
            }
        }

        internal override void Read(ByteReader br)
        {
            times = new DateTime[br.ReadInteger()];
            for (int i = 0; i < times.Length; i++)
            {
                times[i] = new DateTime(br.ReadLong());
            }
        }

        /// <summary>
        /// The times not yet past, nearest first.
        /// </summary>
        public override DateTime[] NextDates()
        {
            DateTime now = DateTime.Now;
            DateTime[] next = Array.FindAll(times, t => t >= now);
            Array.Sort(next);
            return next;
        }
    }
}
