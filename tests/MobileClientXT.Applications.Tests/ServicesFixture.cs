using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Applications.Controllers;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.PushServices;
using MobileClientXT.Tests.Shared;
using Xunit;

// One embedded Firebird engine per process: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// The services as the program composes them (App.OnStartup: the catalogs of the WAF, Applications, Persistence
    /// and RemoteServices assemblies, the container, the application version). The two WPF assemblies of that catalog
    /// (Client.exe, UI.Shared) and the Applications parts that need WPF types do not load under Mono; of Client.exe's
    /// exports the text converter stands here as a pass-through. With a database, the Fachbereich is switched to as
    /// the product-line switch does it (FbGlobal.Current, then the profile of that name in a new folder), on a copy
    /// of a database migrated once per test run. Client.exe's parts that load under Mono (they name no WPF type) may be
    /// added as clientParts.
    /// </summary>
    public sealed class ServicesFixture : IDisposable
    {
        public ServicesFixture(bool withDatabase, FbGlobal.MobilFachbereich fachbereich = FbGlobal.MobilFachbereich.LM, params Type[] clientParts)
        {
            var applicationParts = ApplicationTypes().Where(IsLoadablePart);
            var version = typeof(ApplicationController).Assembly.GetName().Version.ToString();
            Container = PersistenceComposition.Create(
                new AggregateCatalog(new AssemblyCatalog(typeof(System.Waf.WafConfiguration).Assembly), new TypeCatalog(applicationParts),
                    new AssemblyCatalog(typeof(IPushServiceManager).Assembly), new TypeCatalog(clientParts)),
                batch =>
                {
                    batch.AddExportedValue("ApplicationVersion", version);
                    batch.AddExportedValue("ApplicationVersionFull", version);
                    batch.AddExportedValue<ITextFormatConverterService>(new PlainTextConverter());
                });

            if (withDatabase)
            {
                Folder = NewFolder("mcxt-applications-");
                DatabaseTemplate.CopyTo(fachbereich, Folder);
                FbGlobal.Current = fachbereich;
                var profileManager = Get<IDataBaseProfileManager>();
                profileManager.SwitchTo(profileManager.GetProfileById(fachbereich.ToString()), Folder, true);
            }
        }

        public string Folder { get; private set; }

        public CompositionContainer Container { get; private set; }

        public T Get<T>()
        {
            return Container.GetExportedValue<T>();
        }

        /// <summary>
        /// The jobs of one kind as SyncController.GetActiveSyncJobs creates them: every concrete AbstractSyncJob of the
        /// Applications assembly, created with the container, the sync settings, the user settings and the token, kept
        /// when CanRunSyncJob allows it for FbGlobal.Current, ordered by ExecutionOrder.
        /// </summary>
        public List<TSyncJobType> GetActiveSyncJobs<TSyncJobType>(UserSettings userSettings, UsernameToken usernameToken = null) where TSyncJobType : AbstractSyncJob
        {
            return ApplicationTypes()
                .Where(type => !String.IsNullOrEmpty(type.Namespace) && type.IsSubclassOf(typeof(AbstractSyncJob)) && !type.IsAbstract && type.IsSubclassOf(typeof(TSyncJobType)))
                .Select(type => (TSyncJobType)Activator.CreateInstance(type, Container, userSettings.SyncSettings, userSettings, usernameToken))
                .Where(job => job.CanRunSyncJob(Get<IConfigurationService>(), FbGlobal.Current))
                .OrderBy(job => job.ExecutionOrder)
                .ToList();
        }

        /// <summary>
        /// Tests begin behind the licence check: the configuration service holds the licence settings that a validly
        /// signed licence file leaves behind. No licence file is written or verified; the check itself stays as it is.
        /// </summary>
        public void BeginBehindLicenceCheck(params FachbereichSettings[] fachbereichSettings)
        {
            typeof(ConfigurationService).GetField("currentLicenseSettings", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(Get<IConfigurationService>(), new LicenseSettings { LicenseType = LicenseType.Full, FachbereichSettings = fachbereichSettings });
        }

        /// <summary>A Betrieb stored as the Betriebe import or an edit leaves it, in the given state.</summary>
        public Betrieb StoreBetrieb(MutableState state = MutableState.CLOSED)
        {
            var betrieb = new Betrieb { Bezeichnung = "Metzgerei Lindenhof", Ort = "Musterstadt", ExternalId = "B-17", State = state };
            Get<IBetriebRepository>().Store(betrieb);
            return betrieb;
        }

        public static string NewFolder(string prefix)
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"))).FullName;
        }

        public void Dispose()
        {
            Container.Dispose();
            if (Folder == null) return;
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>The types of the Applications assembly that load under Mono (those that name no WPF type).</summary>
        private static IEnumerable<Type> ApplicationTypes()
        {
            try
            {
                return typeof(ApplicationController).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(type => type != null);
            }
        }

        private static bool IsLoadablePart(Type type)
        {
            try
            {
                var parts = new TypeCatalog(type).Parts.ToList();
                return parts.Any() && parts.All(part => part.ExportDefinitions.Any() && part.ImportDefinitions.Count() >= 0);
            }
            catch (Exception e) when (e is TypeLoadException || e is FileNotFoundException)
            {
                return false;
            }
        }

        private class PlainTextConverter : ITextFormatConverterService
        {
            public string ConvertTextFormatToPlainText(string data, TextFormatType textFormatType)
            {
                return data;
            }
        }

        /// <summary>
        /// Migrating a new database takes about a minute under Mono: each profile's database is created and migrated
        /// once per test run, and each fixture works on a copy of it.
        /// </summary>
        private static class DatabaseTemplate
        {
            private static readonly Dictionary<FbGlobal.MobilFachbereich, string> templates = new Dictionary<FbGlobal.MobilFachbereich, string>();

            public static void CopyTo(FbGlobal.MobilFachbereich fachbereich, string folder)
            {
                string template;
                if (!templates.TryGetValue(fachbereich, out template))
                {
                    template = NewFolder("mcxt-template-");
                    // A private lock folder, so that no other embedded Firebird on this machine can block the database.
                    if (Environment.GetEnvironmentVariable("FIREBIRD_LOCK") == null)
                        Environment.SetEnvironmentVariable("FIREBIRD_LOCK", Directory.CreateDirectory(Path.Combine(template, "lock")).FullName);
                    using (var container = PersistenceComposition.Create())
                    {
                        container.GetExportedValue<IDataBaseProfileManager>().SwitchTo(fachbereich.ToString(), template, true);
                    }
                    FbConnection.ClearAllPools();
                    templates[fachbereich] = template;
                }
                foreach (var file in Directory.GetFiles(template))
                {
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                }
            }
        }
    }
}
