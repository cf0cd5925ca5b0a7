using System;
using System.Net;

namespace Galnelin.Interfaces.N200014
{
    /// <summary>
    /// Sits between the client and transport layer. Translates user actions into 
    /// RPC protocol commands. Basically we're going to wrap the underlying
    /// transport layer in RPC semantic.
    /// </summary>
    public interface IRemoteProcedureCall
    {
        /// <summary>
        /// Prepares the call layer with a transport choice, target endpoint and timeout. The
        /// timeout unit is not fixed by this contract.
        /// </summary>
        void Initialize(ProtocolType connectiontype, IPEndPoint address, int connectiontimeout);
        /// <summary>
        /// Invokes a named remote method and returns its results as an object array.
        /// </summary>
        object[] Call(NetworkCredential credentials, string method, object[] parameters);
    }

    /// <summary>
    /// RPCProtocol. Enum is for we can check what connection type we are using.
    /// </summary>
    public enum ProtocolType { Tcp, Http }

    /// <summary>
    /// Common base so callers can catch every error of this layer in one handler.
    /// </summary>
    public abstract class ExceptionBase : Exception
    {
        protected ExceptionBase(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    /// Its name matches System.Net.ProtocolViolationException, so files importing both namespaces
    /// must qualify it.
    /// </summary>
    public class ProtocolViolationException : ExceptionBase
    {
        public ProtocolViolationException()
            : base("Invalid protocol specification") { }
    }

    public class ConnectionNotAvailableException : ExceptionBase
    {
        public ConnectionNotAvailableException()
            : base("Connection could not be made.") { }
    }
}
