/*
 * Tests the mail library in two ways. A batch is sent through MessageProcessor to the in-process
 * SmtpListener on loopback, and every step event and error event the processor raises is compared
 * with what the listener received. A MIME message's body encodings are also checked on their own.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using Galnelin.IO.N440005;
using Xunit;

namespace Galnelin.Tests.Mail
{
    public class MessageProcessorTests
    {
        [Fact]
        public void IndividualBatchSendsOneMailPerRecipientWithStepEventsAndErrors()
        {
            using (SmtpListener smtp = new SmtpListener())
            {
                // The refused address makes the listener answer 550 at RCPT, giving one failing
                // recipient in the middle of the first message.
                smtp.Refused.Add("refused@sms.example");
                MessageProcessor processor = new MessageProcessor("127.0.0.1", smtp.Port);
                List<string> steps = new List<string>();
                List<MessageBase> errors = new List<MessageBase>();
                processor.MessageEvent += (s, e) => steps.Add(e.Step + " " + e.MessageBase.MessageID);
                processor.MessageErrorEvent += (s, e) => errors.Add(e.MessageBase);

                SMSMessage first = new SMSMessage { SenderAddress = "courier@example.com", Subject = "Reminder", Body = "Tomorrow at ten", SendBlock = SendBlock.Individual, MessageID = 1 };
                first.Recipients.Add(new MailAddress("5551234@sms.example"));
                first.Recipients.Add(new MailAddress("refused@sms.example"));
                first.Recipients.Add(new MailAddress("5559876@sms.example"));
                SMSMessage second = new SMSMessage { SenderAddress = "courier@example.com", Body = "No subject", SendBlock = SendBlock.Individual, MessageID = 2 };
                second.Recipients.Add(new MailAddress("5550000@sms.example"));

                // The null entry in the batch is expected to be skipped with no event.
                processor.Send(new MessageBase[] { first, null, second }, 0);

                // Individual sending gives one mail per recipient, in order, and the refused
                // recipient never arrives.
                Assert.Equal(new[] { "5551234@sms.example", "5559876@sms.example", "5550000@sms.example" },
                    smtp.Mails.ConvertAll(m => string.Join(",", m.To)).ToArray());
                // The subject is expected on the line before the body; CR is removed so the check
                // does not depend on the line ending.
                Assert.Contains("Reminder\nTomorrow at ten", smtp.Mails[0].Data.Replace("\r", ""));
                Assert.Contains("No subject", smtp.Mails[2].Data);
                // The refused recipient gets a Begin with no End, and its message is reported once
                // as an error while the other recipients still get theirs.
                Assert.Equal(new[] { "Begin 1", "End 1", "Begin 1", "Begin 1", "End 1", "Begin 2", "End 2" }, steps.ToArray());
                Assert.Equal(new MessageBase[] { first }, errors.ToArray());
            }
        }

        [Fact]
        public void MimeMessageBodyIsEncodedAsItsHeaderSays()
        {
            MIMEMessage mime = new MIMEMessage { Body = "Total = 10", Encoding = Encoding.Base64 };
            string text = mime.Message();
            // The body is the part after the first blank line, and decoding it from base64 must
            // give the text back.
            Assert.Equal("Total = 10", System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(text.Substring(text.IndexOf("\r\n\r\n") + 4))));
            mime.Encoding = Encoding.QuotedPrintable;
            // Quoted-printable writes '=' as =3D. Encoding here is the library's own type, which
            // is why the .NET one above is written out in full.
            Assert.EndsWith("\r\n\r\nTotal =3D 10", mime.Message());
        }
    }
}
