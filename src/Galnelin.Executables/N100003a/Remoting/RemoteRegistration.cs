using System.Linq;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Contexts;
using Galnelin.Executables.N100003a;
using Galnelin.XML.N470005;

namespace Galnelin.Executables.N100003a.Remoting
{
    internal class RemoteRegistration
    {
        internal RemoteRegistration()
        {

        }

        /// <summary>
        /// This can run only once per process. RegisterChannel throws if a channel with the same
        /// name is already registered.
        /// </summary>
        internal void RegisterChannels()
        {
            Hashtable tcpprops = new Hashtable();
            //set the properties with name, port values from the settings
            tcpprops["name"] = "tcpchannel";
            tcpprops["port"] = Resources.Settings.FindNode("remoting", "tcpport", false).Value;
            //TCP binary channel
            TcpChannel tcpchannel = new TcpChannel(tcpprops, null, null);
            //registe with channelservices typemap
            ChannelServices.RegisterChannel(tcpchannel, false);

            Hashtable httpprops = new Hashtable();
            //set the properties with name, port values from the settings
            httpprops["name"] = "httpchannel";
            httpprops["port"] = Resources.Settings.FindNode("remoting", "httpport", false).Value;
            //HTTP channel
            HttpChannel httpchannel = new HttpChannel(httpprops, null, null);
            //registe with channelservices typemap
            ChannelServices.RegisterChannel(httpchannel, false);

            // The same URI is served on both the TCP and HTTP ports.
            RemotingConfiguration.RegisterWellKnownServiceType(
                typeof(RemoteCall),
                "RemoteCall.rem",
                WellKnownObjectMode.SingleCall);
        }
    }
}
