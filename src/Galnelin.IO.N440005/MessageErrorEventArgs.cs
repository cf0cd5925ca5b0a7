/*
 * Carries the exception from a failed send together with its message.
 */
namespace Galnelin.IO.N440005 {

	using System;
	
	public class MessageErrorEventArgs : MessageEventBase {
		private Exception e;
		internal MessageErrorEventArgs(MessageBase mb, Exception e) : base(mb) {
			this.e = e;
		}
		public Exception Exception {
			get {
				return e;
			}
		}
	}
}
