/*
 * Builds a MEF container over the Persistence assembly for tests, leaving out its parts that
 * export IDataBaseProfileManager and adding a NonPooledProfileManager instead. That manager
 * forwards to a real DataBaseProfileManager. After each switch it wraps the connection service in
 * NonPooledConnectionService and rebuilds the iBatis mapper over the wrapper, so connection
 * strings it hands out have pooling off. Callers can add exports through the batch callback before
 * composition.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Tests.Shared
{
    /// <summary>
    /// The persistence part as the program composes it (App.cs: a MEF container over the Persistence assembly that
    /// exports itself), with the profile manager below in place of DataBaseProfileManager's own export.
    /// </summary>
    public static class PersistenceComposition
    {
        public static CompositionContainer Create(Action<CompositionBatch> addExports = null)
        {
            // With no other parts, the aggregate ends up holding only the filtered Persistence
            // catalog.
            return Create(new AggregateCatalog(), addExports);
        }

        /// <summary>The persistence part beside the given other parts of the program.</summary>
        public static CompositionContainer Create(AggregateCatalog otherParts, Action<CompositionBatch> addExports)
        {
            var profileManagerContract = AttributedModelServices.GetContractName(typeof(IDataBaseProfileManager));
            // A part is kept only if none of its exports uses the profile manager contract, so the
            // Persistence assembly adds no IDataBaseProfileManager export of its own.
            otherParts.Catalogs.Add(new FilteredCatalog(new AssemblyCatalog(typeof(IBetriebRepository).Assembly),
                part => part.ExportDefinitions.All(e => e.ContractName != profileManagerContract)));
            var container = new CompositionContainer(otherParts);
            var batch = new CompositionBatch();
            // The container exports itself; DataBaseProfileManager also receives it directly
            // below.
            batch.AddExportedValue(container);
            // Resolved before the batch is composed; the same mapping object goes both into
            // DataBaseProfileManager and into the wrapper's Mapping property.
            var mapping = container.GetExportedValue<DBMappingServiceIBatis>();
            batch.AddExportedValue<IDataBaseProfileManager>(new NonPooledProfileManager(new DataBaseProfileManager(mapping, container)) { Mapping = mapping });
            // Extra exports go into the same batch, so the single Compose call makes all of them
            // available together.
            addExports?.Invoke(batch);
            container.Compose(batch);
            return container;
        }
    }

    /// <summary>
    /// DataBaseProfileManager with its connections (iBatis mapper, Dapper queries) taken without pooling: closing pooled
    /// embedded connections from the pool's threads or at the end of the run hangs or crashes the engine under Mono.
    /// </summary>
    public class NonPooledProfileManager : IDataBaseProfileManager
    {
        private readonly DataBaseProfileManager profileManager;
        /// <summary>
        /// Null until the first SwitchTo, so GetConnectionService returns null before that.
        /// </summary>
        private IDbConnectionService connectionService;

        public NonPooledProfileManager(DataBaseProfileManager profileManager)
        {
            this.profileManager = profileManager;
        }

        public void SwitchTo(DataBaseProfile dataBaseProfile, string dbPath = null, bool disableEncryption = false)
        {
            // The real manager switches first, so GetConnectionService below returns the service
            // for the new profile.
            profileManager.SwitchTo(dataBaseProfile, dbPath, disableEncryption);
            connectionService = new NonPooledConnectionService(profileManager.GetConnectionService());
            // Rebuilt on every switch over the unpooled service, so iBatis queries also get
            // unpooled connections.
            Mapping.CreateMapper(connectionService);
        }

        public void SwitchTo(string dataBaseProfileId, string dbPath, bool disableEncryption = false)
        {
            SwitchTo(profileManager.GetProfileById(dataBaseProfileId), dbPath, disableEncryption);
        }

        public DBMappingServiceIBatis Mapping { get; set; }

        public IDbConnectionService GetConnectionService()
        {
            return connectionService;
        }

        public DataBaseProfile GetCurrentProfile()
        {
            return profileManager.GetCurrentProfile();
        }

        public DataBaseProfile GetProfileById(string id)
        {
            return profileManager.GetProfileById(id);
        }
    }

    public class NonPooledConnectionService : IDbConnectionService
    {
        private readonly IDbConnectionService connectionService;

        public NonPooledConnectionService(IDbConnectionService connectionService)
        {
            this.connectionService = connectionService;
        }

        public string GetConnectionString()
        {
            // The builder parses the wrapped string and changes only Pooling; a string with
            // Pooling=true comes back with Pooling=false and all other keys kept.
            return new FbConnectionStringBuilder(connectionService.GetConnectionString()) { Pooling = false }.ToString();
        }

        public FbConnection GetConnection()
        {
            // Returns a new, unopened connection over the unpooled string on each call.
            return new FbConnection(GetConnectionString());
        }

        public DatabaseSettings GetDatabaseSettings()
        {
            return connectionService.GetDatabaseSettings();
        }

        public void ResetDatabase(Func<string, bool> customAllowTableFunc = null, bool cleanCatEntnahmePlatz = true)
        {
            connectionService.ResetDatabase(customAllowTableFunc, cleanCatEntnahmePlatz);
        }

        public Tuple<System.Data.DataSet, string> ExecuteQuery(string sql)
        {
            return connectionService.ExecuteQuery(sql);
        }

        public string ExecuteScript(string sql)
        {
            return connectionService.ExecuteScript(sql);
        }
    }
}
