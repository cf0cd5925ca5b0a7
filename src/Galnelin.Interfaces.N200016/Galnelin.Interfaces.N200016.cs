using System;

namespace Galnelin.Interfaces.N200016
{
    /// <summary>
    /// What an alarm is raised for.
    /// </summary>
    public enum AlarmType
    {
        Appointment,
        Schedule,
        Service
    }

    /// <summary>
    /// A due time for an appointment, schedule or service.
    /// </summary>
    public interface IAlarm
    {
        int ObjectID { get; }
        AlarmType Type { get; }
        DateTime DueTime { get; }
        bool Enabled { get; set; }
    }
}
