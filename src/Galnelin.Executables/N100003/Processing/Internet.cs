/*
 * Decides whether mail may go out. Settings can switch the check off, and a host whose first
 * address is loopback counts as offline. Only when the webservers section has child nodes does the
 * code ask Windows for a connection and resolve the mail server's domain.
 */
using System;
using System.Net;
using Galnelin.XML.N470005;

namespace Galnelin.Executables.N100003.Processing
{
	/// <summary>
	/// Summary description for internet.
	/// </summary>
	internal class Internet
	{
		internal Internet()
		{
		}

		private bool IsNetConnected()
		{
			int description=0;

			bool connected=Win32.InternetGetConnectedState(out description,0);

			if(connected)
			{
				Node svr=Resources.Settings.FindKeySection("server");
				Node svrAdd=svr.FindNode("address",false);
				if(svrAdd==null)
				{
					return false;
				}

				string address=svrAdd.Value;
				// Everything up to and including the first dot is dropped, so "mail.example.org"
				// resolves as "example.org"; with no dot IndexOf gives -1, start is 0, and the
				// whole address is kept.
				int start=address.IndexOf(".")+1;
				address=address.Substring(start,address.Length-start);

				IPHostEntry dns;
				try
				{
					dns=Dns.GetHostEntry(address);
				}
				catch(System.Net.Sockets.SocketException)
				{
					// A domain that does not resolve: offline.
					return false;
				}
				IPAddress[] addresses=dns.AddressList;
				connected=addresses.Length>0;
			}

			return connected;
		}

		private bool IsNotSelf()
		{
			IPHostEntry dns=Dns.GetHostEntry(Dns.GetHostName());
			IPAddress[] addresses=dns.AddressList;
			return (addresses[0].ToString()!="127.0.0.1");
		}
	
		internal bool IsConnected()
		{
			bool enforce=true;

			Node ws=Resources.Settings.FindKeySection("webservers");
			if(ws.Attributes.Length>0)
			{
				enforce=Convert.ToBoolean(ws.Attributes[0].Value);
			}
		
			if(!enforce)
			{
				return true;
			}

			if(!IsNotSelf())
			{
				return false;
			}

			if(ws.Nodes==null || ws.Nodes.Length==0)
			{
				return true;
			}
            
			return IsNetConnected();
		}
	}
}
