/*
 * Sends queued records as SMS mail through a MessageProcessor. The constructor reads server and
 * messaging settings and sets cancontinue false when a required one is empty. Send then checks
 * connectivity, loads the RecordList into a local data set, builds one message per resolvable
 * record, sends them in batches, and saves the set in a finally block. Sent-message callbacks
 * write the send time, status and message GUID back into the loaded records, which is why the save
 * comes after processing. Lookups of services, addresses and providers are cached per instance.
 * The second Send overload sends one ad hoc message outside the record list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;
using Galnelin.IO.N440005;
using Galnelin.Miscellaneous.N490003;
using Galnelin.Frameworks.N400005.Data;
using Galnelin.Executables.N100003.Data;
using Galnelin.Executables.N100003.Delegates;

namespace Galnelin.Executables.N100003.Processing
{
	internal class MailProcessor
	{
        #region Fields

        private const string DATASETNAME = "mailprocessor";

        /// <summary>
        /// Cache of schedule reference objects keyed by ReferenceID; appointments are never stored
        /// here.
        /// </summary>
        private Dictionary<int, Data.MessageBase> refobject;
        private DataSet ds;
        private RecordList records;

        private int batchsize;
        private string serveraddress;
        private int serverport;
        private string accountname;
        private string password;
        private int throttle;
        private int timeout = 10000;
        private string sendername;
        private string sender;
        private bool authenticate;
        private System.Text.Encoding encoding;
        /// <summary>
        /// Stays false unless the constructor reaches its end with every required setting present;
        /// both Send overloads return without sending while it is false.
        /// </summary>
        private bool cancontinue;

        private Dictionary<int, ProviderFetcher> providers;
        private Dictionary<int, AddressFetcher> addresses;

        #endregion Fields 

        internal MailProcessor()
        {
            XML.N470005.Node sn = Resources.Settings.FindKeySection("server");
            if (sn == null)
            {
                cancontinue = false;
                return;
            }

            // Required settings are the server section, address, port, sender, messaging section
            // and batchsize, plus account name and password when authenticate is true; any empty
            // one ends the constructor early with cancontinue false, while sender name may be
            // empty.
            serveraddress = sn.FindNode("address", false).Value;
            if (serveraddress == string.Empty)
            {
                cancontinue = false;
                return;
            }

            string port = sn.FindNode("port", false).Value;
            if (port == string.Empty)
            {
                cancontinue = false;
                return;
            }

            serverport = Convert.ToInt32(port);
            authenticate = Convert.ToBoolean(sn.FindNode("authenticate", false).Value);
            if (authenticate)
            {
                accountname = sn.FindNode("accountname", false).Value;
                if (accountname == string.Empty)
                {
                    cancontinue = false;
                    return;
                }

                password = sn.FindNode("accountpassword", false).Value;
                if (password == string.Empty)
                {
                    cancontinue = false;
                    return;
                }
            }

            sender = sn.FindNode("sender", false).Value;
            if (sender == string.Empty)
            {
                cancontinue = false;
                return;
            }
            sendername = sn.FindNode("sendername", false).Value;

            // The port local is reused for the timeout; an empty timeout keeps the 10000 default.
            port = sn.FindNode("timeout", false).Value;
            if (port == string.Empty)
            {
                timeout = 10000;
            }
            else
            {
                timeout = Convert.ToInt32(port);
            }

            XML.N470005.Node mn = Resources.Settings.FindKeySection("messaging");
            if (mn == null)
            {
                cancontinue = false;
                return;
            }

            port = mn.FindNode("batchsize", false).Value;
            if (port == string.Empty)
            {
                cancontinue = false;
                return;
            }

            batchsize = Convert.ToInt32(port);
            encoding = System.Text.Encoding.GetEncoding(mn.FindNode("encoding", false).Value);

            Registry reg = new Registry();
            if (reg.Dwell == 0)
            {
                throttle = 0;
            }
            else
            {
                // Integer division: a Dwell of 20 gives 3000 and a Dwell of 7 gives 8571, while a
                // Dwell of 0 takes the branch above and yields 0 instead of dividing by zero.
                throttle = 60 * 1000 / reg.Dwell;
            }
            cancontinue = true;
        }

        /// <summary>
        /// Builds one SMS per record whose reference, address and provider can all be resolved and
        /// whose address is a mail address; the others are left unsent, the unresolved ones logged.
        /// </summary>
        private void ProcessRecords()
        {
            ArrayList messages = new ArrayList();
            Data.MessageBase data = null;
            AddressFetcher address = null;
            ProviderFetcher provider = null;

            Console.WriteLine("Processing {0} records", records.Rows.Count);
            foreach (RecordList.Record rec in records.Rows)
            {
                // Reference and address are fetched and logged separately, so a record that fails
                // both lookups produces two log lines; the non-short-circuit | below only combines
                // the two results.
                data = GetRefObject(rec);
                if (data.IsEmpty)
                {
                    ErrorLogger.LogError(string.Format("Error retrieving reference id {0}, record {1}", rec.ReferenceID, rec.RecordID));
                }

                address = GetAddress(rec.AddressID);
                if (address.IsEmpty)
                {
                    ErrorLogger.LogError(string.Format("Error retrieving message address {0}, record {1}", rec.AddressID, rec.RecordID));
                }

                if (!(data.IsEmpty | address.IsEmpty))
                {
                    provider = GetProvider(address.ProviderID);
                    if (provider.IsEmpty)
                    {
                        ErrorLogger.LogError(string.Format("Error retrieving provider {0}, message address {1}", address.ProviderID, address.Address));
                    }
                    else
                    {
                        SMSMessage message = new SMSMessage();
                        // The message is added before its recipient is built. If the address and
                        // provider extension do not form a valid mail address, MailAddress throws
                        // FormatException and the message is taken back out, which leaves its
                        // record unsent.
                        messages.Add(message);
                        // MessageID carries the RecordID so the Sent callback in SendBatch can
                        // find the record again.
                        message.MessageID = rec.RecordID;
                        message.SendBlock = SendBlock.True;

                        message.SenderName = sendername;
                        message.SenderAddress = sender;

                        // The record's priority value is cast straight to MailPriority.
                        message.Priority = (MailPriority)rec.Priority;
                        message.Subject = data.Subject;
                        // The body is the reference text, a newline, then the record's tracking
                        // number, which is empty when tracking was off.
                        message.Body = string.Format("{0}{1}{2}", data.Message, Environment.NewLine, rec.TrackingNo);
                        try
                        {
                            message.Recipients.Add(new MailAddress(string.Format("{0}@{1}", address.Address, provider.Extension)));
                        }
                        catch (FormatException)
                        {
                            messages.Remove(message);
                        }
                    }
                }
            }

            if (messages.Count > 0)
            {
                // MessageCount grows by the messages handed to sending, not by those confirmed
                // sent.
                Resources.MessageCount += messages.Count;
                SendMessages((SMSMessage[])messages.ToArray(typeof(SMSMessage)));
            }
        }

        private void SendMessages(SMSMessage[] msgs)
        {
            Console.WriteLine("Preparing to send {0} messages", msgs.Length);
            int current = 0;
            int currentcount = 0;

            // One buffer of batchsize slots is reused for every batch.
            SMSMessage[] messages = new SMSMessage[batchsize];
            while (current < msgs.Length)
            {
                // With batchsize 10 and 25 messages the batches hold 10, 10 and 5; with 3 messages
                // the first branch makes a single batch of 3.
                if (msgs.Length < batchsize)
                {
                    //
                    // batch smaller than batchsize
                    // new batch with "msgs" messages
                    //
                    currentcount = msgs.Length;
                }
                else if ((msgs.Length - current) >= batchsize)
                {
                    //
                    // messages exceeding batchsize
                    // new batch with "batchsize" messages
                    //
                    currentcount = batchsize;
                }
                else
                {
                    //
                    // last messages 
                    // new batch with "msgs.Length - current" messages
                    //
                    currentcount = msgs.Length - current;
                }

                // Clearing first keeps messages from the previous batch out of the trailing slots
                // of a shorter final batch, and those slots are left null.
                Array.Clear(messages, 0, messages.Length);
                Array.Copy(msgs, current, messages, 0, currentcount);

                current += currentcount;
                Console.WriteLine("Sending batch of {0} messages", messages.Length);

                // The bool result is ignored here; a failed batch is logged inside SendBatch, and
                // the loop goes on to the next batch.
                SendBatch(messages);
            }
        }

        private bool SendBatch(SMSMessage[] msgs)
        {
            Console.WriteLine("Creating message processor");
            // A new processor with fresh handlers is built for every batch.
            MessageProcessor p = new MessageProcessor(serveraddress, serverport);
            p.Encoding = encoding;
            p.Timeout = timeout;
            if (authenticate)
            {
                p.Credentials = new System.Net.NetworkCredential(accountname, password);
            }

            p.MessageErrorEvent += new MessageErrorEventHandler(delegate(object s, MessageErrorEventArgs e)
            {
                Console.WriteLine("Messaging error {0} {1}", e.Exception.GetType().ToString(), e.Exception.Message);
                ErrorLogger.LogError(string.Format("Message send error {0} {1}", e.Exception.GetType().ToString(), e.Exception.Message));
            });

            p.MessageEvent += new MessageEventHandler(delegate(object sender, MessageEventArgs e)
            {
                // Only the Sent step changes a record, and the lookup uses MessageID, which
                // ProcessRecords set to the RecordID.
                if (e.Step == SendStep.Sent)
                {
                    Console.WriteLine("Message {0} sent", e.MessageBase.MessageGuid);
                    RecordList.Record r = records.FindRecord(e.MessageBase.MessageID);
                    r.DateSent = DateTime.Now;
                    r.Status = true;
                    r.MessageID = e.MessageBase.MessageGuid;
                }
            });

            try
            {
                Console.WriteLine("Sending");
                // Records not reported as Sent are left unchanged by the handler above.
                p.Send(msgs, throttle);
                return true;
            }
            catch (Exception err)
            {
                Console.WriteLine("Sending error {0} {1}", err.GetType().ToString(), err.Message);
                ErrorLogger.LogError(string.Format("Sending error {0} {1}", err.GetType().ToString(), err.Message));
                return false;
            }
        }

        private Data.MessageBase GetRefObject(RecordList.Record record)
        {
            if (refobject == null)
            {
                refobject = new Dictionary<int, Data.MessageBase>();
            }

            // Schedule references are cached by ReferenceID, so many records for one service
            // trigger one lookup; appointment references are fetched anew for every record.
            if (record.IsSchedule)
            {
                if (refobject.ContainsKey(record.ReferenceID))
                {
                    return refobject[record.ReferenceID];
                }
                else
                {
                    ServiceGetter d = new ServiceGetter();
                    d.Invoke(record.ReferenceID);
                    refobject.Add(record.ReferenceID, d);
                    return d;
                }
            }
            else
            {
                AppointmentGetter d = new AppointmentGetter();
                d.Invoke(record.ReferenceID);
                return d;
            }
        }

        private ProviderFetcher GetProvider(int providerid)
        {
            if (providers == null)
            {
                providers = new Dictionary<int, ProviderFetcher>();
            }

            // Providers and addresses are cached by ID even when the fetch came back empty, so a
            // failed lookup is returned from the cache on later calls without fetching again.
            if (providers.ContainsKey(providerid))
            {
                return providers[providerid];
            }
            else
            {
                ProviderFetcher pf = new ProviderFetcher();
                pf.Fetch(providerid);
                providers.Add(providerid, pf);
                return pf;
            }
        }

        private AddressFetcher GetAddress(int addressid)
        {
            if (addresses == null)
            {
                addresses = new Dictionary<int, AddressFetcher>();
            }

            if (addresses.ContainsKey(addressid))
            {
                return addresses[addressid];
            }
            else
            {
                AddressFetcher af = new AddressFetcher();
                af.Fetch(addressid);
                addresses.Add(addressid, af);
                return af;
            }
        }

        internal void Send()
        {
            Internet net = new Internet();
            // Connectivity is checked before cancontinue, so with both a missing setting and no
            // connection, only the connection error is logged.
            if (!net.IsConnected())
            {
                ErrorLogger.LogError("Could not connect to internet");
                return;
            }

            Console.WriteLine("Internet connection OK");
            Console.WriteLine("Preparing to send records");
            if (!cancontinue)
            {
                return;
            }

            records = new RecordList();
            ds = Framework.CreateDataSet(DATASETNAME, Resources.dProvider, ResidencyType.Local);
            records.AddToDataSet(ds);
            ds.Load();

            try
            {
                ProcessRecords();
            }
            finally
            {
                // Saving in finally writes back status changes from any batch sent before an
                // exception, and only then is the set removed from Framework.
                ds.Save();
                Framework.Remove(ds);
            }
        }

        internal bool Send(string[] recipients, string subject, string message, bool tracking)
        {
            Internet net = new Internet();
            if (!net.IsConnected())
            {
                ErrorLogger.LogError("Could not connect to internet");
                return false;
            }
            Console.WriteLine("Internet connection OK");

            if (!cancontinue)
            {
                return false;
            }

            SMSMessage sms = new SMSMessage();
            // Masking the ticks with 0x7FFFFFFF keeps the seed non-negative after the int cast.
            sms.MessageID = new Random((int)(DateTime.Now.Ticks & 0x7FFFFFFF)).Next();
            sms.SendBlock = SendBlock.True;
            sms.SenderName = sendername;
            sms.SenderAddress = sender;
            sms.Subject = subject;
            if (tracking)
            {
                // With tracking on, a newly generated number without prefix follows the message
                // after a newline.
                sms.Body = string.Format("{0}{1}{2}", message, Environment.NewLine, TrackingGenerator.GenerateTrackingNumber());
            }
            else
            {
                sms.Body = message;
            }
            sms.Priority = MailPriority.Normal;
            foreach (string recipient in recipients)
            {
                sms.Recipients.Add(new MailAddress(recipient));
            }

            try
            {
                // Any exception escaping SendBatch is turned into false, matching the false that
                // SendBatch itself returns on send errors.
                return SendBatch(new SMSMessage[] { sms });
            }
            catch
            {
                return false;
            }
        }

    }
}
