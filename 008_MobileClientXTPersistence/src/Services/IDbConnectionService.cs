using System;
using System.Data;

using FirebirdSql.Data.FirebirdClient;

namespace MobileClientXT.Persistence.Services
{
    using MobileClientXT.Domain.Settings;

    public interface IDbConnectionService
    {
        /// <summary>
        /// Gibt Einstellungen zur DB die der Service ermittelt hat zurück
        /// (z.B. DbType, DefaultConnectionstring, ...)
        /// </summary>
        /// <returns></returns>
        DatabaseSettings GetDatabaseSettings();

        string GetConnectionString();

        FbConnection GetConnection();
        /// <summary>
        /// customAllowTableFunc takes a table name and returns a bool; it defaults to null.
        /// cleanCatEntnahmePlatz defaults to true.
        /// </summary>
        void ResetDatabase(Func<string, bool> customAllowTableFunc = null, bool cleanCatEntnahmePlatz = true);
        /// <summary>
        /// Runs SQL and returns a DataSet together with a string.
        /// </summary>
        Tuple<DataSet, string> ExecuteQuery(string sql);
        string ExecuteScript(string sql);
    }
}
