/*
 * Reads mail server and messaging settings once, then sends text messages as mail. The constructor
 * sets cancontinue only when every required setting is present, and both Send methods do nothing
 * without it. The parameterless Send loads a resident record data set and builds one message per
 * usable record. It sends them in fixed-size batches, and the End step of each send marks its
 * record as sent before the data set is saved. Reference, address and provider lookups are cached
 * per instance, and the second Send mails one message to given recipients.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using System.Collections;
using System.Globalization;

using Galnelin.IO.N440005;
using Galnelin.XML.N470005;
using Galnelin.Executables.N100003a.Data;
using Galnelin.Frameworks.N400005.Data;
using MessageBase = Galnelin.Executables.N100003a.Data.MessageBase;
using Encoding = System.Text.Encoding;

namespace Galnelin.Executables.N100003a.Processing
{
    internal class MailProcessor
    {
        private int timeout = 10000;
        private int batchsize;
        private string serveraddress;
        private int serverport;
        private string accountname;
        private string password;
        private int throttle;
        private string sendername;
        private string sender;
        private bool authenticate;
        private Encoding encoding;
        private bool cancontinue;
        private DataSet ds;
        private RecordList records;
        private Dictionary<int, MessageBase> refobject;
        private Dictionary<int, ProviderFetcher> providers;
        private Dictionary<int, AddressFetcher> addresses;

        /// <summary>
        /// Returns early with cancontinue false on the first missing required value: the server
        /// section, address, port, sender, messaging section or batch size, plus account name and
        /// password when authenticate is true. A blank timeout falls back to 10000.
        /// </summary>
        internal MailProcessor() 
        {
            Node serverinfo = Resources.Settings.FindKeySection("server");
            if (serverinfo == null)
            {
                cancontinue = false;
                return;
            }
            this.serveraddress = serverinfo.FindNode("address", false).Value;
            if (this.serveraddress == String.Empty)
            {
                cancontinue = false;
                return;
            }
            string tmp = serverinfo.FindNode("port", false).Value;
            if (tmp == String.Empty)
            {
                cancontinue = false;
                return;
            }
            this.serverport = Convert.ToInt32(tmp, CultureInfo.CurrentCulture);
            // The authenticate value decides whether account name and password are required here
            // and whether SendBatch attaches credentials.
            this.authenticate = Convert.ToBoolean(serverinfo.FindNode("authenticate", false).Value, CultureInfo.CurrentCulture);
            if (this.authenticate == true)
            {
                this.accountname = serverinfo.FindNode("accountname", false).Value;
                if (this.accountname == String.Empty)
                {
                    cancontinue = false;
                    return;
                }
                this.password = serverinfo.FindNode("accountpassword", false).Value;
                if (this.password == String.Empty)
                {
                    cancontinue = false;
                    return;
                }
            }
            this.sender = serverinfo.FindNode("sender", false).Value;
            if (this.sender == String.Empty)
            {
                cancontinue = false;
                return;
            }
            this.sendername = serverinfo.FindNode("sendername", false).Value;
            tmp = serverinfo.FindNode("timeout", false).Value;
            if (tmp == String.Empty)
            {
                this.timeout = 10000;
            }
            else
            {
                this.timeout = Convert.ToInt32(tmp, CultureInfo.CurrentCulture);
            }
            Node messaging = Resources.Settings.FindKeySection("messaging");
            if (messaging == null)
            {
                cancontinue = false;
                return;
            }
            tmp = messaging.FindNode("batchsize", false).Value;
            if (tmp == String.Empty)
            {
                cancontinue = false;
                return;
            }
            this.batchsize = Convert.ToInt32(tmp, CultureInfo.CurrentCulture);
            // The encoding is looked up by the name in the messaging section and applied to every
            // MessageProcessor in SendBatch.
            this.encoding = Encoding.GetEncoding(messaging.FindNode("encoding", false).Value);
            Registry registry = new Registry();
            // A Dwell of zero gives a throttle of zero and avoids dividing by zero. Otherwise the
            // throttle is 60000 divided by Dwell with integer division, so a Dwell of 30 gives
            // 2000 and a Dwell above 60000 gives 0.
            if (registry.Dwell == 0)
            {
                this.throttle = 0;
            }
            else
            {
                this.throttle = 60000 / registry.Dwell;
            }
            cancontinue = true;
        }

        /// <summary>
        /// Builds one message per usable record and sends them all. Records whose reference, address
        /// or provider cannot be fetched, or whose address is no mail address, are skipped.
        /// </summary>
        private void ProcessRecords() 
        {
            ArrayList msgs = new ArrayList();
            MessageBase refobj = null;
            AddressFetcher address = null;
            ProviderFetcher provider = null;
            SMSMessage msg = null;
            foreach (RecordList.Record rec in records.Rows) {
                refobj = GetRefObject(rec);
                address = GetAddress(rec.AddressID);
                if (refobj.IsEmpty == true || address.IsEmpty == true) 
                {
                    continue;
                }
                provider = GetProvider(address.ProviderID);
                if (provider.IsEmpty == true) 
                {
                    continue;
                }
                msg = new SMSMessage();
                // The message joins the list before its recipient is built so the catch below can
                // take it out again. A recipient that MailAddress rejects drops the message, while
                // the loop goes on with the next record.
                msgs.Add(msg);
                // The record id becomes the message id, which the End handler in SendBatch uses to
                // find this record again.
                msg.MessageID = rec.RecordID;
                msg.SendBlock = SendBlock.Individual;
                msg.SenderName = sendername;
                msg.SenderAddress = sender;
                // The record's priority number is cast directly to MailPriority.
                msg.Priority = (MailPriority)rec.Priority;
                msg.Subject = refobj.Subject;
                // For example, a reference message "Reminder" and tracking number 42 give
                // "Reminder", a newline, then "42".
                msg.Body = String.Format(CultureInfo.CurrentCulture, "{0}{1}{2}",refobj.Message, Environment.NewLine, rec.TrackingNo);
                try
                {
                    msg.Recipients.Add(new MailAddress(String.Format(CultureInfo.CurrentCulture, "{0}@{1}",address.Address, provider.Extension)));
                }
                catch (FormatException)
                {
                    msgs.Remove(msg);
                }
            }
            if (msgs.Count > 0) 
            {
                // Adds the number of messages built, not the number the server accepted.
                Resources.MessageCount += msgs.Count;
                this.SendMessages((SMSMessage[])msgs.ToArray(typeof(SMSMessage)));
            }
        }

        /// <summary>
        /// Splits msgs into consecutive batches of at most batchsize. For example, 25 messages with
        /// a batch size of 10 give batches of 10, 10 and 5. The single batch array always has
        /// batchsize slots, so the last batch carries 5 messages and 5 null entries. Each batch is
        /// sent even when an earlier one returned false.
        /// </summary>
        private void SendMessages(SMSMessage[] msgs) 
        {
            int index = 0;
            int ctr = 0;
            SMSMessage[] batch = new SMSMessage[this.batchsize];
            while (index < msgs.Length)
            {
                // With fewer messages than batchsize, the whole array goes in one pass.
                if (msgs.Length < this.batchsize) {
                    ctr = msgs.Length;
                }
                else if (msgs.Length - index < this.batchsize) {
                    ctr = msgs.Length - index;
                }
                else {
                    ctr = this.batchsize;
                }
                // Clearing first keeps messages left from the previous batch from being sent again
                // in the unused tail slots.
                Array.Clear(batch, 0, batch.Length);
                Array.Copy(msgs, index, batch, 0, ctr);
                index = index + ctr;
                SendBatch(batch);
            }
        }

        /// <summary>
        /// Returns false without sending when Internet reports no connection, or when Send throws.
        /// Otherwise it returns true. A new MessageProcessor is built per batch from the
        /// constructor's settings and throttle.
        /// </summary>
        private bool SendBatch(SMSMessage[] msgs) 
        {
            Internet connection = new Internet();
            if (connection.IsConnected() == false)
            {
                return false;
            }
            MessageProcessor processor = new MessageProcessor(this.serveraddress, this.serverport);
            processor.Encoding = encoding;
            processor.Timeout = this.timeout;
            if (this.authenticate == true)
            {
                processor.Credentials = new System.Net.NetworkCredential(this.accountname, this.password);
            }
            processor.MessageErrorEvent += new MessageErrorEventHandler((s, e) => {
            });
            // Marks a record sent only on the End step. It stamps the local time, sets the
            // status and stores the message GUID.
            processor.MessageEvent += new MessageEventHandler((object sender, MessageEventArgs e) => {
                if (e.Step == SendStep.End)
                {
                    // The message id matches a RecordID only for messages built in ProcessRecords.
                    RecordList.Record record = records.FindRecord(e.MessageBase.MessageID);
                    record.DateSent = DateTime.Now;
                    record.Status = true;
                    record.MessageID = e.MessageBase.MessageGuid;
                }
            });
            try
            {
                processor.Send(msgs, this.throttle);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Schedule records get a ServiceGetter that is cached by ReferenceID and reused. Other
        /// records get a fresh AppointmentGetter on every call, with no caching.
        /// </summary>
        private MessageBase GetRefObject(RecordList.Record record) 
        {
            if (refobject == null) 
            {
                refobject = new Dictionary<int, MessageBase>();
            }
            if (record.IsSchedule == true) 
            {
                if (this.refobject.ContainsKey(record.ReferenceID) == true) 
                {
                    return refobject[record.ReferenceID];
                }
                ServiceGetter sg = new ServiceGetter();
                sg.Invoke(record.ReferenceID);
                refobject.Add(record.ReferenceID, sg);
                return sg;
            }
            else 
            {
                AppointmentGetter apg = new AppointmentGetter();
                apg.Invoke(record.ReferenceID);
                return apg;
            }
        }

        /// <summary>
        /// Creates the cache on first use and fetches each provider id once. The result is stored
        /// even when it is empty, so an id whose fetch came back empty is not fetched again.
        /// </summary>
        private ProviderFetcher GetProvider(int providerid) 
        {
            if (providers == null) 
            {
                providers = new Dictionary<int, ProviderFetcher>();
            }
            if (providers.ContainsKey(providerid) == true) 
            {
                return providers[providerid];
            }
            ProviderFetcher pf = new ProviderFetcher();
            pf.Fetch(providerid);
            providers.Add(providerid, pf);
            return pf;
        }

        /// <summary>
        /// Works like GetProvider: each address id is fetched once and cached, including empty
        /// results.
        /// </summary>
        private AddressFetcher GetAddress(int addressid) 
        {
            if (this.addresses == null) 
            {
                this.addresses = new Dictionary<int, AddressFetcher>();
            }
            if (this.addresses.ContainsKey(addressid) == true) 
            {
                return addresses[addressid];
            }
            AddressFetcher af = new AddressFetcher();
            af.Fetch(addressid);
            this.addresses.Add(addressid, af);
            return af;
        }

        /// <summary>
        /// Does nothing unless the constructor succeeded. The data set is created, given the record
        /// list and loaded before any record is read.
        /// </summary>
        internal void Send() 
        {
            if (this.cancontinue == false) 
            {
                return;
            }
            this.records = new RecordList();
            this.ds = Framework.CreateDataSet("mailprocessor", Resources.dProvider, ResidencyType.Resident);
            this.records.AddToDataSet(this.ds);
            this.ds.Load();
            try
            {
                this.ProcessRecords();
            }
            finally
            {
                this.ds.Save();
                Framework.Remove(this.ds);
            }
        }

        /// <summary>
        /// Returns false when the constructor failed, and otherwise returns SendBatch's result for
        /// a single message.
        /// </summary>
        internal bool Send(string[] recipients, string subject, string message, bool tracking) 
        {
            if (cancontinue == false) 
            {
                return false;
            }
            SMSMessage msg = new SMSMessage();
            // The message id comes from a Random seeded with the low 31 bits of the current ticks.
            // Masking with 0x7FFFFFFF keeps the seed non-negative when it is cast to Int32.
            msg.MessageID = new Random((Int32)(DateTime.Now.Ticks & 0x7FFFFFFF)).Next();
            msg.SendBlock = SendBlock.Individual;
            msg.SenderName = sendername;
            msg.SenderAddress = sender;
            msg.Subject = subject;
            if (tracking == true)
            {
                // With tracking on, a newly generated tracking number follows the message on a new
                // line.
                msg.Body = String.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", message, Environment.NewLine, TrackingGenerator.GenerateTrackingNumber());
            }
            else
            {
                msg.Body = message;
            }
            msg.Priority = MailPriority.Normal;
            foreach (string recipient in recipients) 
            {
                msg.Recipients.Add(new MailAddress(recipient));
            }
            try 
            {
                return SendBatch(new SMSMessage[] { msg });
            }
            catch 
            {
                return false;
            }

        }

    }
}
