namespace Galnelin.Executables.N100003a
{
	/// <summary>
	/// Values stored in the database; the numbers are shared with Futures, so the member order must
	/// not change.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Same order as MailPriority, which a record's priority is cast to.
		/// </summary>
		internal enum PriorityType { Normal, Low, High }

		/// <summary>
		/// Group: a message goes to every client of the service.
		/// </summary>
		internal enum RecordingType { Group = 0, Record = 1 }

		/// <summary>
		/// Status of a client's service; only active ones get messages.
		/// </summary>
		internal enum ClientStatus { Active = 0, Inactive = 1 }
	}
}
