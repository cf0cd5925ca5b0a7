/*
 * Plain text message that always reports TargetType SMS, so it is sent as non-HTML.
 */
namespace Galnelin.IO.N440005 {
	using System;
	using System.Xml.Serialization;
	using System.Security;
	
	public class SMSMessage : MessageBase {
		private string message;
		private string subject = String.Empty;
		
		public SMSMessage() {
		}
		public override string Message() {
			// For messaging application add a return
			if (subject == string.Empty) {
				return message;
			}
			else {
				return subject + Environment.NewLine + message;
			}
		}
		public override TargetType TargetType {
			get {
				return TargetType.SMS;
			}
			set {
				base.TargetType = TargetType.SMS;
			}
		}
		public string Body {
			get {
				return message;
			}
			set {
				message = value;
			}
		}
		public string Subject {
			get {
				return subject;
			}
			set {
				subject = value;
			}
		}
	}
}
