/*
 * Base for event data, giving handlers the message the event concerns.
 */
namespace Galnelin.IO.N440005 {

	using System;

	public abstract class MessageEventBase : System.EventArgs {
		private MessageBase mb;
		protected MessageEventBase(MessageBase mb) {
			this.mb = mb;
		}
		public MessageBase MessageBase {
			get {
				return mb;
			}
		}
	}
}
