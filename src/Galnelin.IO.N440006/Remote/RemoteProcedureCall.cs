/*
 * Sends a method call to a remote courier object over .NET Remoting and returns the decoded result
 * values. Initialize must run first: it stores the endpoint and protocol and, once per process,
 * registers a TCP channel. Call then serializes the credentials, method name and parameters to
 * XML. It builds the object URI from the stored endpoint, gets a proxy, passes the XML to
 * CallMethod and deserializes the reply. Connection failures are mapped to
 * ConnectionNotAvailableException.
 */
namespace Galnelin.IO.N440006.Remote
{
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Channels;
	using Galnelin.Interfaces.N200014;
	using Galnelin.IO.N440006.XML;
	using System.Xml.XPath;
	using System;
	using System.Net;
	using System.Collections;
	using System.Runtime.Remoting.Channels.Tcp;
	using Galnelin.Interfaces.N200017;

	[Serializable]
	public class RemoteProcedureCall : IRemoteProcedureCall
	{
		private System.Net.IPAddress ipaddress;
		private int port;
		/// <summary>
		/// Shared by all instances; together with the lock it makes the channel registration happen
		/// once per process.
		/// </summary>
		private static bool initialized = false;
		private static readonly object registration = new object();
		private ProtocolType conntype;

		public RemoteProcedureCall()
		{
		}

		void IRemoteProcedureCall.Initialize(ProtocolType connectiontype, System.Net.IPEndPoint address, int connectiontimeout)
		{
			ipaddress = address.Address;
			port = address.Port;
			conntype = connectiontype;

			// The channel is registered once for the process, with the first instance's timeout
			lock (registration)
			{
				if (!initialized)
					RegisterChannels(connectiontimeout);

				// Don't register again
				initialized = true;
			}
		}

		private void RegisterChannels(int connectiontimeout)
		{
			IDictionary prop = new Hashtable();
			// A fresh GUID name keeps this channel from clashing with any other registered channel
			// name, and port 0 lets the system pick a free port.
			prop["name"] = Guid.NewGuid().ToString();
			prop["port"] = 0;
			prop["timeout"] = (uint) connectiontimeout;

			TcpChannel channel = new TcpChannel(prop, null, null);
			ChannelServices.RegisterChannel(channel, false);
			}

		object[] IRemoteProcedureCall.Call(NetworkCredential credentials, string method, object[] parameters)
		{
			Galnelin.IO.N440006.XML.Serializer xs = new Galnelin.IO.N440006.XML.Serializer();
			string xml = xs.Serialize(credentials, method, parameters);

			try 
			{
				Galnelin.Interfaces.N200017.ICourier myInterface = GetInterface();
				string resultxml = myInterface.CallMethod(xml);
				Console.WriteLine(resultxml);

				Galnelin.IO.N440006.XML.Deserializer _de = new Galnelin.IO.N440006.XML.Deserializer();
				return _de.Deserialize(resultxml);
			}
			catch (System.Runtime.Remoting.RemotingException re)
			{
				// Mono's TCP channel reports a refused connection as a RemotingException with the
				// socket error's message.
				if (re.Message == new System.Net.Sockets.SocketException((int)System.Net.Sockets.SocketError.ConnectionRefused).Message)
					throw new ConnectionNotAvailableException();
				// Any other remoting failure is reported as a protocol violation.
				throw new Galnelin.Interfaces.N200014.ProtocolViolationException();
			}
			catch (System.Net.Sockets.SocketException)
			{
				throw new ConnectionNotAvailableException();
			}
			catch (WebException we)
			{
				throw we;
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		private ICourier GetInterface()
		{
			string _uri = ObjectUri();
			// Activator.GetObject only builds a proxy; the remote object is first contacted when
			// CallMethod is invoked.
			ICourier myInterface = (ICourier) Activator.GetObject(typeof(ICourier), _uri);
			return myInterface;
		}

		private string ObjectUri()
		{
			return ConnectionType() + "://" + ipaddress.ToString() + ":" + port.ToString() + "/" + RemoteMethod() + ".rem";
		}

		private string ConnectionType()
		{
			switch (conntype)
			{
				case ProtocolType.Tcp:
					return "tcp";
				case ProtocolType.Http:
					return "http";
				default:
					// Any other protocol gives an empty scheme, so the URI then starts with "://".
					return String.Empty;
			}
		}

		private string RemoteMethod()
		{
			return "RemoteCall";
		}
	}
}
