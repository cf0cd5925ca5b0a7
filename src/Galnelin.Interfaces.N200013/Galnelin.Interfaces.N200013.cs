using System;
using System.Data;

namespace Galnelin.Interfaces.N200013
{
    /// <summary>
    /// A database driver plug-in: connections, commands and parameters in the dialect of its engine.
    /// </summary>
    public interface IDbQuery
    {
        /// <summary>
        /// Returns a <see cref="LogInStatus"/> code.
        /// </summary>
        int TryLogin(string user, string password);
        IDbConnection Connection(string user, string password);
        void Close();
        IDbCommand Command();
        /// <summary>
        /// The identity of the last row inserted on the open connection.
        /// </summary>
        object LastIdentity();
        IDbDataParameter Parameter(ParameterDirection direction, string name, Type type, object value);
        IDbDataParameter Parameter();
        string ParameterMarker();
        bool UseNamedParameters();
        string FormatParameter(string parameter);
        string ApplicationKey { set; }
    }

    /// <summary>
    /// Login results, in the codes the login dialogs show: 0 logged in, 1 login failed,
    /// 2 host provider (database) not found.
    /// </summary>
    public enum LogInStatus
    {
        OK,
        WrongPassword,
        WrongLogin
    }
}
