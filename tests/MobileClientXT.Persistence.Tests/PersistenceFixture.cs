using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Tests.Shared;
using Xunit;

namespace MobileClientXT.Persistence.Tests
{
    /// <summary>
    /// The persistence part as the program composes it (App.cs: a MEF container over the Persistence assembly that
    /// exports itself), switched to profile LM with its database in a new temporary folder: the database is created,
    /// migrated by MigrationService and the iBatis mapper is built from the embedded sqlmap.config.
    /// </summary>
    public class PersistenceFixture : IDisposable
    {
        public PersistenceFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "mcxt-persistence-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // A private lock folder, so that no other embedded Firebird on this machine can block the database.
            if (Environment.GetEnvironmentVariable("FIREBIRD_LOCK") == null)
                Environment.SetEnvironmentVariable("FIREBIRD_LOCK", Directory.CreateDirectory(Path.Combine(Folder, "lock")).FullName);

            Container = PersistenceComposition.Create();
            FbGlobal.Current = FbGlobal.MobilFachbereich.LM;
            Container.GetExportedValue<IDataBaseProfileManager>().SwitchTo("LM", Folder, true);
        }

        public string Folder { get; private set; }

        public CompositionContainer Container { get; private set; }

        public T Get<T>()
        {
            return Container.GetExportedValue<T>();
        }

        public void Dispose()
        {
            Container.Dispose();
            FbConnection.ClearAllPools();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [CollectionDefinition("Persistence")]
    public class PersistenceCollection : ICollectionFixture<PersistenceFixture>
    {
    }
}
