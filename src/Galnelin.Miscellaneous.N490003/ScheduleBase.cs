using System;
using Galnelin.Miscellaneous.N490007;

namespace Galnelin.Miscellaneous.N490003
{
    /// <summary>
    /// Schedule base class. All other schedules are derived from this class.
    /// </summary>
    public abstract class ScheduleBase : ISchedule
    {
        /// <summary>
        /// Write the schedule data to the byte writer.
        /// </summary>
        /// <param name="bw">Target byte writer.</param>
        internal abstract void Write(ByteWriter bw);

        /// <summary>
        /// Read data from the byte reader.
        /// </summary>
        /// <param name="br">The source byte reader.</param>
        internal abstract void Read(ByteReader br);

        /// <summary>
        /// Compute next run times.
        /// </summary>
        /// <returns>All the next run times as an array of <see cref="DateTime"/>.</returns>
        public abstract DateTime[] NextDates();

        private ScheduleType type;

        protected ScheduleBase(ScheduleType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Get the schedule type as provided by the factory.
        /// </summary>
        public ScheduleType ScheduleType { get { return type; } }

        /// <summary>
        /// Factory method that creates appropriate schedule based on the provided string.
        /// </summary>
        /// <param name="schedule">A serialized schedule information.</param>
        /// <returns>When successful a schedule object.</returns>
        public static ScheduleBase Create(string schedule)
        {
            // Text that is not valid base64 throws FormatException here.
            byte[] b = Convert.FromBase64String(schedule);
            System.IO.MemoryStream ms = new System.IO.MemoryStream(b.Length);
            ms.Write(b, 0, b.Length);
            // Rewind after filling the stream, otherwise the reader starts at the end and finds no
            // data.
            ms.Position = 0;

            ByteReader br = new ByteReader(ms);

            // Reads the leading tag written by Serialize; the rest belongs to the subclass Read.
            ScheduleType st = (ScheduleType)br.ReadInteger();

            ScheduleBase sched = null;

            switch (st)
            {
                case ScheduleType.Demand:
                    sched = new Demand();
                    break;
                case ScheduleType.Multishot:
                    sched = new MultiShot();
                    break;
                case ScheduleType.Periodic:
                    sched = new Periodic();
                    break;
                case ScheduleType.Recurring:
                    sched = new Recurring();
                    break;
                default:
                    // An unknown tag yields null rather than an exception, so callers must check
                    // the result.
                    return null;
            }

            sched.Read(br);
            // The tag read from the text replaces whatever type the subclass constructor set.
            sched.type = st;
            return sched;
        }

        /// <summary>
        /// Serialize the schedule into a string.
        /// </summary>
        /// <returns>A base64 encoded schedule information.</returns>
        public string Serialize()
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            ByteWriter bw = new ByteWriter(ms);

            // The type tag goes first so Create can pick the subclass before reading its data;
            // Write must follow it to keep that order.
            bw.WriteInteger((int)this.type);

            this.Write(bw);

            byte[] bytes = ms.ToArray();
            String b64 = Convert.ToBase64String(bytes);
            return b64;
        }

        /// <summary>
        /// Run times are computed again on every access.
        /// </summary>
        DateTime[] ISchedule.DueTime { get { return this.NextDates(); } }
    }
}
