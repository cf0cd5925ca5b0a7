/*
 * Sends message objects by SMTP through one lazily built SmtpClient, either singly or as a
 * throttled batch, and writes timings to the console. Each send turns the message into a
 * MailMessage. It then mails it once per recipient, raising begin and end events, or once to all
 * recipients together. Failures of the SMTP send itself go to the error event rather than being
 * thrown, so a batch keeps going.
 */
namespace Galnelin.IO.N440005 {
	using System;
	using System.Text;
	using System.Threading;
	using System.Net;
	using System.Net.Mail;
	
	public class MessageProcessor {

		private MessageEventHandler messageEvent;
		public event MessageEventHandler MessageEvent {
			// Synchronized locks the instance, so handlers added or removed from several threads
			// are not lost.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				messageEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				messageEvent -= value;
			}
		}

		private void OnMessageEvent(MessageEventArgs e) {
			if (messageEvent != null) {
				messageEvent(this, e);
			}
		}

		private MessageErrorEventHandler messageErrorEvent;
		public event MessageErrorEventHandler MessageErrorEvent {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				messageErrorEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				messageErrorEvent -= value;
			}
		}

		private void OnMessageErrorEvent(MessageErrorEventArgs e) {
			if (messageErrorEvent != null) {
				messageErrorEvent(this, e);
			}
		}
		
		private const int DEFAULT_TIMEOUT = 10000;
		private string server;
		private int port;
		private SmtpClient smtp;
		private NetworkCredential credentials;
		
		/// <summary>
		/// Counted in milliseconds, as SmtpClient.Timeout takes it; zero or less keeps the client's
		/// own default.
		/// </summary>
		private int timeout = DEFAULT_TIMEOUT;
		private System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("us-ascii");
		/// <summary>
		/// Body and subject encodings are set only once the Encoding setter has run. Otherwise the
		/// MailMessage keeps its defaults and the us-ascii value is never applied.
		/// </summary>
		private bool encodingchanged;
		
		public MessageProcessor() {
		}
		public MessageProcessor(string server, int port) {
			this.server = server;
			this.port = port;
		}
		
		/// <summary>
		/// Built on first use only, so changes to Server, Port, Credentials or Timeout made after
		/// the first send have no effect.
		/// </summary>
		private SmtpClient Smtp {
			get {
				if (smtp == null) {
					smtp = new SmtpClient();
					smtp.UseDefaultCredentials = false;
					if (credentials != null) {
						smtp.Credentials = credentials;
					}
					// Host is only filled when the client has none already, so a host from config
					// wins over the field; a port of zero keeps the client's default port.
					if (smtp.Host == null || smtp.Host == String.Empty) {
						smtp.Host = server;
					}
					if (port > 0) {
						smtp.Port = port;
					}
					if (timeout > 0) {
						smtp.Timeout = timeout;
					}
				}
				return smtp;
			}
		}
		public string Server {
			get {
				return server;
			}
			set {
				server = value;
			}
		}
		public int Port {
			get {
				return port;
			}
			set {
				port = value;
			}
		}
		public NetworkCredential Credentials {
			get {
				return credentials;
			}
			set {
				credentials = value;
			}
		}
		public int Timeout {
			get {
				return timeout;
			}
			set {
				timeout = value;
			}
		}
		
		public System.Text.Encoding Encoding {
			get {
				return encoding;
			}
			set {
				encoding = value;
				encodingchanged = true;
			}
		}
		
		private MailMessage CreateMessage(MessageBase mb) {
			MailMessage m = new MailMessage();

			// MailAddress throws on a missing or malformed sender address. This runs outside the
			// try blocks in SendMessage, so the failure reaches the caller of Send instead of the
			// error event.
			MailAddress sender = new MailAddress(mb.SenderAddress, mb.SenderName);
			m.From = sender;
			
			if (mb.TargetType == TargetType.Html) {
				m.IsBodyHtml = true;
			}
			else {
				m.IsBodyHtml = false;
			}
			
			if (encodingchanged) {
				m.BodyEncoding = encoding;
				m.SubjectEncoding = encoding;
			}
			
			m.Body = mb.Message();
			m.Priority = mb.Priority;
			
			return m;
		}
		
		private void SendMessage(MessageBase mb) {
			
			MailMessage m = CreateMessage(mb);
			
			MessageEventArgs mea = new MessageEventArgs(mb);
			
			// Send to many
			if (mb.SendBlock == SendBlock.Individual) {
				// One MailMessage serves every recipient. Each address is added, sent and then
				// removed in finally, so To holds one address at a time and one failure does not
				// stop the rest.
				foreach (MailAddress address in mb.Recipients) {
					try {
						// Add recipient
						m.To.Add(address);
						// Send message, raise event
						mea.Step = SendStep.Begin;
						OnMessageEvent(mea);
						Smtp.Send(m);
						mea.Step = SendStep.End;
						OnMessageEvent(mea);
					}
					catch (Exception e) {
						OnMessageErrorEvent(new MessageErrorEventArgs(mb, e));
					}
					finally{
						// Remove individual recipient, ready for next
						m.To.Remove(address);
					}
				}
			}
			// Send to block
			else {
				// All recipients share one send with no begin or end events, and one failure
				// covers them all.
				foreach (MailAddress address in mb.Recipients) {
					// Add recipients
					m.To.Add(address);
				}
				try {
					// Send message
					Smtp.Send(m);
				}
				catch (Exception e) {
					OnMessageErrorEvent(new MessageErrorEventArgs(mb, e));
				}
			}
			m.Dispose();
		}
		
		// Sends batch of messages, pausing between each
		public void Send(MessageBase[] messages, int throttle) {

			DateTime start = DateTime.Now;
			// A null array throws here before anything is sent.
			Console.WriteLine(String.Format("{0}, {1}", DateTime.Now.ToString(), "Processing message batch, " + messages.Length + " messages" ));
			// Null entries are skipped without the pause. Throttle is the milliseconds slept after
			// each sent message; zero or less means no pause.
			for (int i = 0; i < messages.Length;i++ ) {
				if (messages[i] != null) {
					Send(messages[i]);
					if (throttle > 0) {
						Thread.Sleep(throttle);
					}
				}
			}
			Console.WriteLine(String.Format("Total processing time = {0}", DateTime.Now.Subtract(start)));
		}
		
		// Send individual message
		public void Send(MessageBase message) {
			
			// Ignore nulls
			if (message == null) {
				return;
			}
			
			DateTime start = DateTime.Now;
			Console.Write("{0}, Sending message, ", DateTime.Now.ToString());
			SendMessage(message);
			Console.WriteLine(String.Format("time = {0}", DateTime.Now.Subtract(start)));
		}
	}
}
