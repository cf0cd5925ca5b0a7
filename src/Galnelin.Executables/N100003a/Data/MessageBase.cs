using System;

namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// The subject and message of what a delivery record refers to.
	/// </summary>
	internal abstract class MessageBase : TableQuery
	{
		private bool isempty;
		private string subject;
		private string message;

		protected MessageBase(string dbobject, string key) : base(dbobject, key)
		{
		}

		/// <summary>
		/// True when the row was not found.
		/// </summary>
		internal bool IsEmpty { get { return this.isempty; } }
		internal string Subject { get { return this.subject; } }
		internal string Message { get { return this.message; } }

		internal void Invoke(int id)
		{
			object subject = this.Read(id, "Subject");
			this.isempty = (subject == null);
			this.subject = Convert.ToString(subject);
			this.message = Convert.ToString(this.Read(id, "Message"));
		}
	}
}
