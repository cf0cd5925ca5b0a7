using System;
using System.IO;

namespace Galnelin.Miscellaneous.N490007
{
    /// <summary>
    /// Anything that has run times.
    /// </summary>
    public interface ISchedule
    {
        DateTime[] DueTime { get; }
    }

    /// <summary>
    /// The kind of a schedule, stored as the first integer of a serialized schedule.
    /// </summary>
    public enum ScheduleType
    {
        Demand,
        Multishot,
        Periodic,
        Recurring
    }

    /// <summary>
    /// Reads the values a <see cref="ByteWriter"/> wrote, in the same order.
    /// </summary>
    public class ByteReader
    {
        private BinaryReader reader;

        public ByteReader(Stream stream)
        {
            reader = new BinaryReader(stream);
        }

        public int ReadInteger()
        {
            return reader.ReadInt32();
        }

        public long ReadLong()
        {
            return reader.ReadInt64();
        }
    }

    /// <summary>
    /// Writes values straight to the stream, with nothing held back to flush.
    /// </summary>
    public class ByteWriter
    {
        private BinaryWriter writer;

        public ByteWriter(Stream stream)
        {
            writer = new BinaryWriter(stream);
        }

        public void WriteInteger(int value)
        {
            writer.Write(value);
        }

        public void WriteLong(long value)
        {
            writer.Write(value);
        }
    }
}
