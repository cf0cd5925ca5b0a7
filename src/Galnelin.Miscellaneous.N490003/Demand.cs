using System;
using Galnelin.Miscellaneous.N490007;

namespace Galnelin.Miscellaneous.N490003
{
    /// <summary>
    /// A schedule that runs only when asked: it has no data and no run times.
    /// </summary>
    public class Demand : ScheduleBase
    {
        public Demand() : base(ScheduleType.Demand)
        {
        }

        internal override void Write(ByteWriter bw)
        {
        }

        internal override void Read(ByteReader br)
        {
        }

        public override DateTime[] NextDates()
        {
            return new DateTime[0];
        }
    }
}
