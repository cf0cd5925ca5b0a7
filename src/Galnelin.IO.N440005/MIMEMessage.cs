/*
 * Builds the raw text of a MIME mail message. The text has header lines for subject, date, message
 * ID, sender and recipient, then the content type and transfer encoding, a blank line and the
 * encoded body. Message() runs PreProcessMessage and then SetContent, which share one
 * StringBuilder. The first step creates that builder, so the order is required, and each call
 * rebuilds the whole text.
 */
namespace Galnelin.IO.N440005 {
	using System;
	using System.Text;
	using System.Xml.Serialization;
	using System.Security;
	
	public enum Encoding {
		QuotedPrintable,
		Base64
	}
	public enum ContentType {
		Text_Plain,
		Text_Html,
		Text_Xml
	}
	public class MIMEMessage : MessageBase {

		private string replyaddress;
		private string recipient;
		private string recipientaddress;
		private string message;
		private string subject = String.Empty;
		private ContentType contenttype;
		private Encoding encoding;
		
		/// <summary>
		/// Holds the text being built, and exists only after PreProcessMessage has run.
		/// </summary>
		private StringBuilder sb;

		public MIMEMessage() {
		}
		
		public string ReplyAddress {
			get {
				return replyaddress;
			}
			set {
				replyaddress = value;
			}
		}
		public string Recipient {
			get {
				return recipient;
			}
			set {
				recipient = value;
			}
		}
		public string RecipientAddress {
			get {
				return recipientaddress;
			}
			set {
				recipientaddress = value;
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
		public string Body {
			get {
				return message;
			}
			set {
				message = value;
			}
		}
		public ContentType ContentType {
			get {
				return contenttype;
			}
			set {
				contenttype = value;
			}
		}
		public Encoding Encoding {
			get {
				return encoding;
			}
			set {
				encoding = value;
			}
		}
		private void PreProcessMessage() {
			sb = new StringBuilder();
			
			sb.AppendFormat("Subject: {0}\r\n", Subject);
			// English names, and the offset in hours and minutes without its colon, e.g. +05:30
			// becomes +0530.
			string date = DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture);
			// Index Length - 3 is the colon in the trailing offset.
			sb.AppendFormat("Date: {0}\r\n", date.Remove(date.Length - 3, 1));
			sb.AppendFormat("Message-ID: {0}\r\n", MessageGuid);
			sb.AppendFormat("From: \"{0}\" <{1}>\r\n", SenderName, SenderAddress);
			sb.AppendFormat("To: \"{0}\" <{1}>\r\n", Recipient, RecipientAddress);
			sb.Append("MIME-Version: 1.0\r\n");
		}
		private void SetContent() {

			// Text_Xml matches no case, so no Content-Type line is written for it.
			switch (contenttype) {
				case ContentType.Text_Plain:
					sb.Append("Content-Type: text/plain; charset=\"us-ascii\"\r\n");
					break;
				case ContentType.Text_Html:
					sb.Append("Content-Type: text/html; charset=\"us-ascii\"\r\n");
					break;

			}

			// Set encoding; the body is encoded from its us-ascii bytes
			sb.Append("Content-Transfer-Encoding: ");
			// This is fully qualified because Encoding here names this namespace's enum. A null
			// body becomes empty, and characters outside ASCII turn into '?'.
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(message ?? String.Empty);
			string body = String.Empty;
			switch (encoding) {
				case Encoding.QuotedPrintable:
					sb.Append("quoted-printable");
					// '=' and control characters are escaped; a soft break keeps lines within 76 characters
					foreach (byte b in bytes) {
						string c = (b == '=' || b == 127 || (b < ' ' && b != '\t' && b != '\r' && b != '\n')) ? String.Format("={0:X2}", b) : ((char) b).ToString();
						// Counts the characters since the last line feed, or the whole body when
						// there is none.
						int column = body.Length - body.LastIndexOf('\n') - 1;
						// For example, at column 74 an escape such as =3D would reach 77, so a
						// soft break goes first. Line breaks never trigger one, so each line keeps
						// at most 75 characters plus the '='.
						body += (b != '\r' && b != '\n' && column + c.Length > 75) ? "=\r\n" + c : c;
					}
					break;
				case Encoding.Base64:
					sb.Append("base64");
					body = Convert.ToBase64String(bytes, Base64FormattingOptions.InsertLineBreaks);
					break;
			}
			
			// Ends the transfer-encoding header and adds the blank line that separates the headers
			// from the body.
			sb.Append("\r\n\r\n");
			sb.Append(body);
		}
		public override string Message() {
			PreProcessMessage();
			SetContent();
			return sb.ToString();
		}
	}
}
