/*
 * Decides whether the configured web servers are reachable, using the settings section named
 * webservers. A false first attribute turns checking off and the result is connected; otherwise
 * the machine's first address must not be loopback, an empty server list counts as connected, and
 * else the system must report a connection and every listed server must answer a ping.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using Galnelin.XML.N470005;


namespace Galnelin.Executables.N100003a.Processing
{
	using System;

	internal class Internet
	{
		internal Internet()
		{

		}

		private bool IsNetConnected()
		{
			int desc = 0;
			return Win32.InternetGetConnectedState(out desc, 0);
		}

		private bool IsNotSelf()
		{
			string hostname = Dns.GetHostName();
			IPHostEntry iphostentry = Dns.GetHostEntry(hostname);
			return (iphostentry.AddressList[0].ToString() != "127.0.0.1");
		}

		private bool PingServer(string uri)
		{
			using (Ping pingSender = new Ping())
			{
				PingReply reply;
				try
				{
					reply = pingSender.Send(uri);
				}
				catch (Exception e) when (e is PingException || e is System.Net.Sockets.SocketException)
				{
					// A name that does not resolve gets no answer (Mono throws the SocketException).
					return false;
				}
				if (reply.Status == IPStatus.Success)
					return true;
				return false;
			}
		}

		internal bool IsConnected()
		{
			bool active = true;
			Node weblist = Resources.Settings.FindKeySection("webservers");
			if (weblist.Attributes.Length > 0)
				active = Convert.ToBoolean(weblist.Attributes[0].Value);
			if (!active)
				return true;

			if (!this.IsNotSelf())
				return false;
			if (weblist.Nodes == null || weblist.Nodes.Length == 0)
				return true;
			if (this.IsNetConnected())
			{
				bool[] valid = new bool[weblist.Nodes.Length];
				for (int i = 0; i < weblist.Nodes.Length; i++)
					valid[i] = this.PingServer(weblist.Nodes[i].Attributes[1].Value);
				if (Array.TrueForAll(valid, delegate(bool value) { return value; }))
					return true;
			}
			return false;
		}
	}
}
