/*
 * Holds what every message shares: sender, recipient list, priority, send mode and target type,
 * plus an ID created on first use. Subclasses supply the text through Message().
 */
namespace Galnelin.IO.N440005 {
	using System;
	using System.Xml.Serialization;
	using System.Net.Mail;
	using System.Security;
	
	public abstract class MessageBase {
		private MailAddressCollection recipients;
		/// <summary>
		/// Left unset it is Individual, the enum's first value.
		/// </summary>
		private SendBlock sendblock;
		// Unique message GUID
		private Guid uniqueid;
		private bool idcreated = false;

		private string sender;
		private string senderaddress;
		private int msgid;
		
		private MailPriority priority;
		private TargetType targettype;
		
		public abstract string Message();
		
		protected MessageBase() {
			recipients = new MailAddressCollection();
		}
		public int MessageID {
			get {
				return msgid;
			}
			set {
				msgid = value;
			}
		}
		/// <summary>
		/// Created in the constructor and never replaced; callers fill it through this reference.
		/// </summary>
		public MailAddressCollection Recipients {
			get {
				return recipients;
			}
		}
		public SendBlock SendBlock {
			get {
				return sendblock;
			}
			set {
				sendblock = value;
			}
		}
		public string MessageGuid {
			get {
				// The first read creates the GUID; later reads return the same value.
				if (!idcreated) {
					uniqueid = Guid.NewGuid();
					idcreated = true;
				}
				return uniqueid.ToString();
			}
		}
		public string SenderName {
			get {
				return sender;
			}
			set {
				sender = value;
			}
		}
		public string SenderAddress {
			get {
				return senderaddress;
			}
			set {
				senderaddress = value;
			}
		}
		public MailPriority Priority {
			get {
				return priority;
			}
			set {
				priority = value;
			}
		}
		public virtual TargetType TargetType {
			get {
				return targettype;
			}
			set {
				targettype = value;
			}
		}
	}
}
