/*
 * Switches the application between database profiles. SwitchTo builds a Firebird connection
 * service for the profile, runs any pending migrations, creates a new iBatis mapper and clears the
 * catalog entry cache. GetConnectionService and GetCurrentProfile throw InstanceNotFoundException
 * until a first SwitchTo has succeeded far enough to set them.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Data;
using System.Linq;
using System.Management.Instrumentation;
using System.Reflection;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.DBProfile
{
    [Export(typeof(IDataBaseProfileManager))]
    public class DataBaseProfileManager : IDataBaseProfileManager
    {
        /// <summary>
        /// Null until the first SwitchTo; after that, every call replaces it, even when the profile
        /// stays the same.
        /// </summary>
        private DBConnectionServiceFirebird _connectionService;

        private DataBaseProfile _currentContext;

        private readonly DBMappingServiceIBatis _mappingService;
        private readonly CompositionContainer _container;

        [ImportingConstructor]
        public DataBaseProfileManager(DBMappingServiceIBatis mappingService, CompositionContainer container)
        {
            _mappingService = mappingService;
            _container = container;

        }

        public void SwitchTo(DataBaseProfile dataBaseProfile, string dbPath = null, bool disableEncryption = false)
        {
            if (dataBaseProfile == null)
            {
                throw new Exception("db profile context must not be null! Unknown profile id?");
            }
            
            
            // The current mapper is disconnected when the requested profile differs from the
            // current one, or when CommonUtils.CheckAccess returns true for dbPath.
            if (_currentContext != dataBaseProfile || CommonUtils.CheckAccess(dbPath) )
            {
                _mappingService.DisconnectCurrentMapper();
            }

            _currentContext = dataBaseProfile;
            _connectionService = new DBConnectionServiceFirebird(_currentContext.GetProfileId(), _currentContext.GetOldDbName(), dbPath, disableEncryption );
            var migrationService = new MigrationService(_connectionService);
            // If a migration fails, _currentContext and _connectionService already refer to the
            // new profile but no mapper is created. The caller gets a MigrationFailedException
            // that carries the database location and the caught exception.
            if (migrationService.IsMigrationRequired())
            {
                try
                {
                    migrationService.RunMigrations();
                }
                catch (Exception e)
                {
                    throw new MigrationFailedException(_connectionService.GetDatabaseSettings().DatabaseLocation, e);                    
                }
            }
            _mappingService.CreateMapper(_connectionService);

			// Runs after the mapper is recreated, so catalog entries cached from the previous
			// database are not returned for the new one.
			_container.GetExportedValue<ICatalogEntryRepository>().ClearCache();
        }

        /// <summary>
        /// An unknown id makes GetProfileById return null, which the other overload rejects with an
        /// exception.
        /// </summary>
        public void SwitchTo(string dataBaseProfileId, string dbPath, bool disableEncryption)
        {
            DataBaseProfile profile = GetProfileById( dataBaseProfileId );
            SwitchTo(profile, dbPath, disableEncryption);
        }

        public IDbConnectionService GetConnectionService()
        {
            if (_connectionService != null)
            {
                return _connectionService;
            }
            throw NotInitialized("Connection Service is not intialized!");
        }
       
		public DataBaseProfile GetCurrentProfile()
		{
			if (_currentContext != null)
			{
				return _currentContext;
			}
			throw NotInitialized("DB Profile is not intialized!");
		
		}

        /// <summary>
        /// Creates the exception outside the callers: Mono's System.Core lacks InstanceNotFoundException, and a method
        /// naming it cannot be compiled there.
        /// </summary>
        private static Exception NotInitialized(string message)
        {
            return new InstanceNotFoundException(message);
        }

        /// <summary>
        /// Instantiates each type in this assembly that has a namespace and derives directly from
        /// DataBaseProfile. It returns the first whose id matches case-insensitively, or null, so
        /// "lm" finds the Lebensmittel profile. A subclass of a profile is never considered.
        /// </summary>
        public DataBaseProfile GetProfileById(string id)
        {
            return
                (from profile in
                     (from type in Assembly.GetExecutingAssembly().GetTypes()
                        where !string.IsNullOrEmpty(type.Namespace) select type).Where(type => type.BaseType == typeof(DataBaseProfile)).Select(Activator.CreateInstance)
                    where (profile as DataBaseProfile).GetProfileId().Equals(id, StringComparison.OrdinalIgnoreCase)
                    select profile as DataBaseProfile).FirstOrDefault();
        }
    }
}
