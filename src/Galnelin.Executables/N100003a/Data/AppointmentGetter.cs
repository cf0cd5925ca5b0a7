namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// The subject and message of an appointment.
	/// </summary>
	internal class AppointmentGetter : MessageBase
	{
		internal AppointmentGetter() : base("Appointments", "AppointmentID")
		{
		}
	}
}
