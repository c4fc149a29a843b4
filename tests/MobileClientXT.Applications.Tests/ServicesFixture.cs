using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Applications.Services;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Tests.Shared;
using Xunit;

// One embedded Firebird engine per process: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// The services as the program composes them (a MEF container over the persistence assembly that
    /// exports itself). The text converter that only the WPF client (029) exports is a pass-through
    /// here. With a database, profile LM is switched to in a new temporary folder, which creates and
    /// migrates it.
    /// </summary>
    public sealed class ServicesFixture : IDisposable
    {
        public ServicesFixture(bool withDatabase)
        {
            Container = PersistenceComposition.Create(batch => batch.AddExportedValue<ITextFormatConverterService>(new PlainTextConverter()));

            if (withDatabase)
            {
                Folder = Path.Combine(Path.GetTempPath(), "mcxt-applications-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Folder);
                // A private lock folder, so that no other embedded Firebird on this machine can block the database.
                if (Environment.GetEnvironmentVariable("FIREBIRD_LOCK") == null)
                    Environment.SetEnvironmentVariable("FIREBIRD_LOCK", Directory.CreateDirectory(Path.Combine(Folder, "lock")).FullName);
                Container.GetExportedValue<IDataBaseProfileManager>().SwitchTo("LM", Folder, true);
            }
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
            if (Folder == null) return;
            FbConnection.ClearAllPools();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }

        private class PlainTextConverter : ITextFormatConverterService
        {
            public string ConvertTextFormatToPlainText(string data, TextFormatType textFormatType)
            {
                return data;
            }
        }
    }
}
