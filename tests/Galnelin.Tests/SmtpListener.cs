/*
 * Runs a minimal SMTP server on a loopback port for mail tests, using one background thread that
 * serves connections one after another. Serve answers each command line of a session. It collects
 * a Mail per MAIL FROM with its accepted recipients and its DATA text, and adds that Mail to Mails
 * when the data ends. Addresses in Refused are answered 550 and left out. Dispose stops the
 * listener, which makes the pending accept throw and ends the thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Galnelin.Tests
{
    /// <summary>
    /// A small SMTP server on loopback that keeps what it receives; recipients in Refused get 550.
    /// </summary>
    public sealed class SmtpListener : IDisposable
    {
        public class Mail
        {
            public string From;
            public List<string> To = new List<string>();
            public string Data;
        }

        private readonly TcpListener listener;
        private readonly Thread thread;
        public readonly List<Mail> Mails = new List<Mail>();
        /// <summary>
        /// Compared ignoring case, so a refused address matches however the client writes it.
        /// </summary>
        public readonly HashSet<string> Refused = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Listens on the port, or on one the system chooses.
        /// </summary>
        public SmtpListener(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        private void Run()
        {
            try
            {
                // Only one connection is served at a time; the next accept waits until the current
                // session ends.
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        // A read that waits over ten seconds throws, and like a stopped listener,
                        // any exception ends the loop so no later connection is served.
                        client.ReceiveTimeout = 10000;
                        Serve(client.GetStream());
                    }
                }
            }
            catch (Exception)
            {
                // stopped
            }
        }

        private void Serve(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
            writer.WriteLine("220 localhost ready");
            Mail mail = new Mail();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Commands are matched on an upper-cased copy, while addresses are cut from the
                // original line so their case is kept.
                string command = line.ToUpperInvariant();
                if (command.StartsWith("EHLO") || command.StartsWith("HELO"))
                    writer.WriteLine("250 localhost");
                else if (command.StartsWith("MAIL FROM:"))
                {
                    // Each MAIL FROM starts a fresh Mail, so recipients of an earlier message in
                    // the same session are not carried over.
                    mail = new Mail { From = Address(line) };
                    writer.WriteLine("250 OK");
                }
                else if (command.StartsWith("RCPT TO:"))
                {
                    string to = Address(line);
                    if (Refused.Contains(to))
                        writer.WriteLine("550 No such user");
                    else
                    {
                        mail.To.Add(to);
                        writer.WriteLine("250 OK");
                    }
                }
                else if (command == "DATA")
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    StringBuilder data = new StringBuilder();
                    // Data ends at a line holding a lone dot, and a line starting with two dots
                    // loses one, undoing the sender's dot-stuffing. Lines are rejoined with
                    // AppendLine, so the line endings become the platform's.
                    while ((line = reader.ReadLine()) != null && line != ".")
                        data.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                    mail.Data = data.ToString();
                    // Added under a lock on Mails because this runs on the listener thread.
                    lock (Mails) Mails.Add(mail);
                    writer.WriteLine("250 OK");
                }
                else if (command == "QUIT")
                {
                    writer.WriteLine("221 Bye");
                    return;
                }
                else
                    writer.WriteLine("250 OK");
            }
        }

        private static string Address(string line)
        {
            // For MAIL FROM:<a@b> SIZE=10, the text after the colon is trimmed, cut at the first
            // space to <a@b>, and stripped of its angle brackets, giving a@b.
            string a = line.Substring(line.IndexOf(':') + 1).Trim();
            int space = a.IndexOf(' ');
            if (space > 0) a = a.Substring(0, space);
            return a.Trim('<', '>');
        }

        public void Dispose()
        {
            // Stopping makes the blocked AcceptTcpClient throw, which Run catches before its
            // thread ends.
            listener.Stop();
        }
    }
}
