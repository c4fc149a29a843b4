using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Import;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// Sync by files: each file job as SyncController.SyncViaFileSystem runs it, on small files made for the tests
    /// (FileSyncData) in the import folder, or on records of a migrated database written to the export folder.
    /// </summary>
    public class FileSyncJobTests
    {
        private static readonly string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(FileSyncJobTests).Assembly.Location), "FileSyncData");

        private static UserSettings ImportFrom(ServicesFixture services, params string[] files)
        {
            var importDirectory = Directory.CreateDirectory(Path.Combine(services.Folder, "import")).FullName;
            foreach (var file in files)
            {
                File.Copy(Path.Combine(DataFolder, file), Path.Combine(importDirectory, file));
            }
            return new UserSettings { SyncSettings = new SyncSettings { ImportDirectory = importDirectory } };
        }

        private static SyncJobResult Run(AbstractSyncJob job)
        {
            return job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now);
        }

        private static void AssertArchived(UserSettings userSettings, params string[] files)
        {
            var archive = CommonUtils.GetArchiveDirectory(userSettings.SyncSettings.ImportDirectory);
            Assert.Equal(files.OrderBy(f => f), Directory.GetFiles(archive).Select(Path.GetFileName).OrderBy(f => f));
            Assert.All(files, file => Assert.False(File.Exists(Path.Combine(userSettings.SyncSettings.ImportDirectory, file))));
        }

        #region Imports

        [Fact]
        public void Catalog_files_are_ordered_by_the_worklist_imported_and_archived()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var userSettings = ImportFrom(services, "katalog-risikoklassen.xml", "katalog-risikobeurteilungsarten.xml");

                // The Risikoklassen file is older and named first; the worklist still puts the Beurteilungsarten it refers to first.
                var optimizer = new ImportOrderOptimizerCatalog { CatalogWorklist = new LmFachbereichSettings().GetDefaultCatalogServerExportDefintions() };
                Assert.Equal(new[] { "katalog-risikobeurteilungsarten.xml", "katalog-risikoklassen.xml" },
                    optimizer.OptimizeFileImportOrder(userSettings.SyncSettings.ImportDirectory).Select(f => Path.GetFileName(f.Item1)));

                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportCatalogsFile>().Single();
                Assert.True(Run(job).IsSuccessful);

                var catalogs = services.Get<ICatalogEntryRepository>();
                Assert.Equal(new[] { "902", "904" }, catalogs.ListAllExternalIds<RisikoBeurteilungsartenCatalogEntry>().Keys.OrderBy(k => k));
                Assert.Equal("Klasse 3", catalogs.FindByExternalId<RisikoKlassenCatalogEntry>(903).Name);
                AssertArchived(userSettings, "katalog-risikoklassen.xml", "katalog-risikobeurteilungsarten.xml");
            }
        }

        [Fact]
        public void Checklist_definition_file_is_imported_and_archived()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var userSettings = ImportFrom(services, "checklistendefinitionen.xml");
                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportChecklistDefinitionsFile>().Single();

                Assert.True(Run(job).IsSuccessful);

                var definition = services.Get<IChecklistDefinitionRepository>().FindByExternalId(5);
                Assert.Equal("Kuehlraum", definition.Name);
                Assert.Equal(new[] { "Temperatur", "Sauberkeit" }, definition.Entries.OrderBy(e => e.Pos).Select(e => e.Name));
                AssertArchived(userSettings, "checklistendefinitionen.xml");
            }
        }

        [Fact]
        public void Textbausteine_file_is_imported_while_an_unreadable_file_is_reported_and_kept()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                TextBlockService.IsTextBlockEnabled = services.Get<IConfigurationService>().GetLicenseInfo().TextbausteineShowEnabled;
                var userSettings = ImportFrom(services, "textbausteine.xml", "textbausteine-abgebrochen.xml");
                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportTextbausteineFile>().Single();

                var result = Run(job);

                Assert.False(result.IsSuccessful);
                var repository = services.Get<ITextBausteinRepository>();
                Assert.Equal("Guten Tag", repository.FindByExternalId("TB-1").Content);
                Assert.Equal("Mit freundlichen Gruessen", repository.FindByExternalId("TB-2").Content);
                Assert.Null(repository.FindByExternalId("TB-3"));
                AssertArchived(userSettings, "textbausteine.xml");
                Assert.True(File.Exists(Path.Combine(userSettings.SyncSettings.ImportDirectory, "textbausteine-abgebrochen.xml")));
            }
        }

        [Fact]
        public void Probenplan_files_are_each_imported_by_the_job_of_their_kind()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSamplingPlan, LicensedProcessBundle.ProzessHygSamplingplan, LicensedProcessBundle.ProzessNrkpSamplingPlan } });
                var userSettings = ImportFrom(services, "probenplan-lm.xml", "probenplan-hyg.xml", "probenplan-nrkp.xml");
                var jobs = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings);

                Assert.True(Run(jobs.OfType<SyncJobImportProbenplanFile>().Single()).IsSuccessful);
                AssertArchived(userSettings, "probenplan-lm.xml");
                Assert.True(Run(jobs.OfType<SyncJobImportProbenplanHygFile>().Single()).IsSuccessful);
                Assert.True(Run(jobs.OfType<SyncJobImportProbenplanNrkpFile>().Single()).IsSuccessful);

                Assert.Equal("Hackfleisch", services.Get<ILmProbenplanPositionRepository>().FindByExternalId("PP-LM-1", false).Bezeichnung);
                Assert.Equal("Tupferproben", services.Get<IHygProbenplanPositionRepository>().FindByExternalId("PP-HYG-1", false).Bezeichnung);
                Assert.Equal("Rueckstaende", services.Get<INrkpProbenplanPositionRepository>().FindByExternalId("PP-NRKP-1", false).Bezeichnung);
                AssertArchived(userSettings, "probenplan-lm.xml", "probenplan-hyg.xml", "probenplan-nrkp.xml");
            }
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.FM))
            {
                services.BeginBehindLicenceCheck(new FmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSamplingPlan } });
                var userSettings = ImportFrom(services, "probenplan-fm.xml", "probenplan-lm.xml");
                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportProbenplanFmFile>().Single();

                Assert.True(Run(job).IsSuccessful);

                Assert.Equal("Mischfutter", services.Get<IFmProbenplanPositionRepository>().FindByExternalId("PP-FM-1", false).Bezeichnung);
                AssertArchived(userSettings, "probenplan-fm.xml");
            }
        }

        /// <summary>
        /// The licence job of file sync, created as SyncController.StartSync creates it: the unsigned licence in the
        /// settings file is refused, the stored licence is removed, so the licence check that follows fails; the
        /// server time of the settings is taken all the same.
        /// </summary>
        [Fact]
        public void General_settings_file_with_an_unsigned_licence_removes_the_stored_licence()
        {
            var userDirectory = CommonUtils.CommandLine_UserDirectory;
            using (var services = new ServicesFixture(true))
            {
                try
                {
                    CommonUtils.CommandLine_UserDirectory = services.Folder;
                    var storedLicence = Path.Combine(services.Folder, "user-license.xml");
                    File.WriteAllText(storedLicence, "<LicenseSettings />");
                    var userSettings = ImportFrom(services, "allgemeine-einstellungen.xml");
                    var configuration = services.Get<IConfigurationService>();
                    var job = new SyncJobImportGeneralSettingsFile(services.Container, userSettings.SyncSettings, userSettings, null);
                    Assert.False(job.CanRunSyncJob(configuration, FbGlobal.Current));

                    Assert.True(Run(job).IsSuccessful);

                    Assert.False(File.Exists(storedLicence));
                    Assert.Equal(LicenseValidationResult.licInvalidFormat, configuration.LoadAndValidateLicense());
                    Assert.True(configuration.IsProgramUnlicensed());
                    Assert.False(configuration.GetUserSettings().IsAutoGenerateAttachmentDocumentChanged);
                    Assert.Equal(new DateTime(2024, 5, 2), CommonUtils.GetDate());
                    AssertArchived(userSettings, "allgemeine-einstellungen.xml");
                }
                finally
                {
                    CommonUtils.CommandLine_UserDirectory = userDirectory;
                    CommonUtils.SetExternalTime(null);
                }
            }
        }

        #endregion
    }
}
