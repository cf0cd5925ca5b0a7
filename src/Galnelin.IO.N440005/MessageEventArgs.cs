namespace Galnelin.IO.N440005 {
	/// <summary>
	/// Class parameter for message handler events.
	/// </summary>
	public class MessageEventArgs : MessageEventBase {
		/// <summary>
		/// Begin before the send call, End only after it returns without throwing.
		/// </summary>
		private SendStep step;
		/// <summary>
		/// One instance is reused for every recipient, so handlers see its Step change between
		/// raises.
		/// </summary>
		internal MessageEventArgs(MessageBase mb) : base(mb) {
		}
		public SendStep Step {
			get {
				return step;
			}
			internal set {
				step = value;
			}
		}
	}
}
