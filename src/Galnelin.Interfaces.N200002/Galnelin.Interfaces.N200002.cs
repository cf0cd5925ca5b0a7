using System;
using System.Net;

namespace Galnelin.Interfaces.N200002
{
    /// <summary>
    /// Registration keys that locate a data-access provider and its driver.
    /// </summary>
    public interface IProvider
    {
        string DataInterface { get; }
        string ApplicationKey { get; }
        string DataDriver { get; }
    }

    /// <summary>
    /// A table as a data provider sees it: its rows by change level and the hooks around a load.
    /// </summary>
    public interface IDataTable
    {
        void BeginDataOperation();
        void EndDataOperation();
        /// <summary>
        /// Replaces a temporary key by the one the database gave.
        /// </summary>
        void UpdatePrimary(object oldvalue, object newvalue);
        void CreateRow(object[] args);
        /// <summary>
        /// Level 4 gives the added rows, 2 the modified, 8 the deleted, anything else the original.
        /// </summary>
        object[] GetChanges(int level);
        Type GetMemberType();
        object BaseObject();
    }

    /// <summary>
    /// A set of tables as a data provider sees it.
    /// </summary>
    public interface IDataSet
    {
        IDataTable[] Collection();
        IProvider Provider { get; }
        Type GetBaseType();
    }

    /// <summary>
    /// A query run by a data provider.
    /// </summary>
    public interface IProcedure
    {
        IProvider Provider { get; }
        object BaseObject();
    }

    /// <summary>
    /// A data provider plug-in, found through the registry and created by the framework.
    /// </summary>
    public interface IData
    {
        void Initialize(string applicationkey, string datadriver);
        void Load(IDataSet dataset);
        void Save(IDataSet dataset);
        void Execute(IProcedure procedure);
        /// <summary>
        /// Returns a <see cref="Galnelin.Interfaces.N200013.LogInStatus"/> code.
        /// </summary>
        int TryLogin(NetworkCredential credentials);
    }
}
