/*
 * Runs two file sync jobs end to end against a copy of a migrated database: an import job reads an
 * XML file left in the import folder and stores its Betriebe, and an export job writes
 * Textbausteine that the matching import job reads back. Each test creates a ServicesFixture with
 * a database and calls BeginWithExchangeFolder to set licence settings and one shared folder. It
 * then takes the one job of the wanted type from GetActiveSyncJobs, which keeps only jobs that
 * CanRunSyncJob allows. The round-trip test sets the static TextBlockService.IsTextBlockEnabled
 * flag and resets it afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Export;
using MobileClientXT.Applications.Services.SyncJobs.Import;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// The sync jobs written for the processors that nothing started, taken from the jobs the program creates:
    /// the Betriebe file import and the Textbausteine file export.
    /// </summary>
    public class NewSyncJobTests
    {
        /// <summary>
        /// Two Betriebe. B-1 has an address and a registration date in the past. B-2 has no address
        /// but one risk assessment under fachbereichLM, declared in a second namespace, whose
        /// betriebsart element is empty. The container namespace sits only on the root element,
        /// which lets the skip test strip it with one Replace.
        /// </summary>
        private const string BetriebeFile =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<?unifiedImportRequest context=\"MOBIL\" importIdentifier=\"d0101\" importVersion=\"2.10\"?>\n" +
            "<entityContainer xmlns=\"http://www.galsania.de/schemas\">\n" +
            "  <meta><timestamp>2024-05-02T08:00:00</timestamp></meta>\n" +
            "  <data>\n" +
            "    <betrieb><id>B-1</id><code>0815</code><bezeichnung>Metzgerei Lindenhof</bezeichnung><adresse><strasse>Lindenweg</strasse><hausnummer>3</hausnummer><plz>12345</plz><ort>Talheim</ort></adresse><anmeldeDatum>2020-03-01</anmeldeDatum></betrieb>\n" +
            "    <betrieb><id>B-2</id><code>0816</code><bezeichnung>Baeckerei Sonne</bezeichnung><fachbereiche><fachbereichLM>" +
            "<risikobeurteilungen xmlns=\"http://www.vendor.example/schemas\"><risikobeurteilung><datum>2024-03-01T00:00:00</datum><betriebsart />" +
            "<risikodetails><risikobeurteilungspunkt><punkte>5</punkte></risikobeurteilungspunkt></risikodetails></risikobeurteilung></risikobeurteilungen>" +
            "</fachbereichLM></fachbereiche></betrieb>\n" +
            "  </data>\n" +
            "</entityContainer>\n";

        /// <summary>
        /// The import must store both Betriebe and take the file out of the import folder.
        /// </summary>
        [Fact]
        public void Betriebe_file_import_stores_both_Betriebe_of_the_file()
        {
            using (var services = new ServicesFixture(true))
            {
                // GetActiveSyncJobs passes the configuration service to CanRunSyncJob, and that
                // service holds licence settings only after this call.
                var userSettings = BeginWithExchangeFolder(services);
                File.WriteAllText(Path.Combine(userSettings.SyncSettings.ImportDirectory, "betriebe.xml"), BetriebeFile);
                // Single fails the test if the job is filtered out or found more than once.
                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportBetriebeFile>().Single();

                // DateTime.Now is passed as the sync time, and the worker lets the job report
                // progress.
                var result = job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now);

                Assert.True(result.IsSuccessful);
                var repository = services.Get<IBetriebRepository>();
                var lindenhof = repository.FindByExternalId("B-1");
                Assert.Equal("Metzgerei Lindenhof", lindenhof.Bezeichnung);
                Assert.Equal("Lindenweg", lindenhof.Strasse);
                // A registration date in the past is stored.
                Assert.Equal(new DateTime(2020, 3, 1), lindenhof.Anmeldedatum);
                var sonne = repository.FindByExternalId("B-2");
                Assert.Equal("Baeckerei Sonne", sonne.Bezeichnung);
                // A risk assessment whose Betriebsart carries no catalog entry is stored without its name.
                Assert.Equal(new DateTime(2024, 3, 1), services.Get<IRiskAssessmentRepository>().FindLastByBetrieb(sonne)?.Datum);
                // An empty folder shows that a successfully read file does not stay behind to be
                // imported again.
                Assert.Empty(Directory.GetFiles(userSettings.SyncSettings.ImportDirectory));
            }
        }

        /// <summary>
        /// A file that names Betriebe but is no Betriebe container (its root lacks the container's namespace) stays
        /// in the import folder unread, and the job reports the failure.
        /// </summary>
        [Fact]
        public void File_that_is_no_Betriebe_container_is_skipped_with_the_jobs_error()
        {
            using (var services = new ServicesFixture(true))
            {
                var userSettings = BeginWithExchangeFolder(services);
                var file = Path.Combine(userSettings.SyncSettings.ImportDirectory, "fremd.xml");
                // The namespace string occurs once, on entityContainer, so only the root loses its
                // namespace; the inner risk assessment keeps its own.
                File.WriteAllText(file, BetriebeFile.Replace(" xmlns=\"http://www.galsania.de/schemas\"", ""));
                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportBetriebeFile>().Single();

                // The cast throws if the job returns some other result type, so this line also
                // checks the kind of result.
                var result = (FileSyncJobResult)job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now);

                Assert.False(result.IsSuccessful);
                // A failed file stays where it was, and not even B-1 is stored, so nothing of the
                // file is half imported.
                Assert.True(File.Exists(file));
                Assert.Null(services.Get<IBetriebRepository>().FindByExternalId("B-1"));
            }
        }

        [Fact]
        public void Textbausteine_file_export_writes_a_file_the_Textbausteine_file_import_reads_back()
        {
            using (var services = new ServicesFixture(true))
            {
                var userSettings = BeginWithExchangeFolder(services);
                var repository = services.Get<ITextBausteinRepository>();
                // edited in the client and stored as TextbausteineController.FinishTextblocks stores it
                var textBaustein = new TextBaustein { ExternalId = "TB-1", Name = "Gruss", Content = "Guten Tag", Position = 2, Context = "BEMERKUNG", State = MutableState.Edited };
                // State Edited marks the template for sending; the export is expected to change it
                // to TRANSMITTED.
                repository.Store(textBaustein);
                // The flag is static, so the finally block resets it even when an assertion fails,
                // and later tests do not start with it set.
                TextBlockService.IsTextBlockEnabled = true;
                try
                {
                    var export = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportTextbausteineFile>().Single();
                    Assert.True(export.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now).IsSuccessful);
                    Assert.Equal(MutableState.TRANSMITTED, repository.FindById(textBaustein.Id).State);

                    // Deleting the local record means FindByExternalId("TB-1") can only find what
                    // the import rebuilt from the exported file. Import and export share one
                    // folder, so the import reads that file.
                    repository.Delete(textBaustein);
                    var import = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportTextbausteineFile>().Single();
                    Assert.True(import.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now).IsSuccessful);
                }
                finally
                {
                    TextBlockService.IsTextBlockEnabled = false;
                }

                // All four fields, including Position 2 and the Context, must survive the trip
                // through the file.
                var readBack = repository.FindByExternalId("TB-1");
                Assert.Equal("Gruss", readBack.Name);
                Assert.Equal("Guten Tag", readBack.Content);
                Assert.Equal(2, readBack.Position);
                Assert.Equal("BEMERKUNG", readBack.Context);
            }
        }

        /// <summary>Behind the licence check, with one folder for export and import.</summary>
        private static UserSettings BeginWithExchangeFolder(ServicesFixture services)
        {
            // Default LM settings are enough here, because no test of this class needs a licensed
            // process bundle.
            services.BeginBehindLicenceCheck(new LmFachbereichSettings());
            // The folder lies under the fixture's own folder, so Dispose deletes it with the
            // database copy.
            var folder = Directory.CreateDirectory(Path.Combine(services.Folder, "exchange")).FullName;
            return new UserSettings { SyncSettings = new SyncSettings { ImportDirectory = folder, ExportDirectory = folder } };
        }
    }
}
