/*
 * Runs the client's server sync jobs against the stub sync server that SyncServerFixture starts in
 * this process, and checks both ends of each run. After an import, the test reads what the local
 * repositories hold; after an export, it reads which requests the server stored and which state
 * the sent records were given. Each test builds a ServicesFixture for one Fachbereich and passes
 * the licence check with the process bundles the job needs. It takes the user settings and token
 * from the server fixture, and most jobs are picked through Run, which only finds a job that is
 * active for that licence. TextBlockService.IsTextBlockEnabled and
 * CommonUtils.CommandLine_UserDirectory are static, so the tests that change them save them first
 * and restore them in a finally block.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Export;
using MobileClientXT.Applications.Services.SyncJobs.Import;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.UnifiedExportService;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// The server sync jobs run against the sync server of stubs/SyncServer, started on a free loopback port over the
    /// test data of WsData; the jobs are taken as SyncController creates them.
    /// </summary>
    public class WsSyncJobTests
    {
        /// <summary>
        /// A new BackgroundWorker on each read, so nothing carries from one job run to the next.
        /// WorkerReportsProgress must be true because BackgroundWorker.ReportProgress throws
        /// InvalidOperationException otherwise, so a job reporting progress through it would fail.
        /// </summary>
        private static BackgroundWorker Worker => new BackgroundWorker { WorkerReportsProgress = true };

        /// <summary>The job of type TJob as SyncController.GetActiveSyncJobs gives it, run once against the server.</summary>
        private static SyncJobResult Run<TKind, TJob>(ServicesFixture services, SyncServerFixture server) where TKind : AbstractSyncJob where TJob : TKind
        {
            // Fresh settings on every call, holding only what the fixture sets: server address,
            // domain and user name.
            var userSettings = server.NewUserSettings();
            // GetActiveSyncJobs of kind TKind yields the jobs SyncController would run for these
            // settings. Single then fails the test, before any request is made, when the licence
            // does not make TJob active or yields it twice. The run takes the current time as its
            // sync date.
            return services.GetActiveSyncJobs<TKind>(userSettings, server.Token).OfType<TJob>().Single().DoSyncJob(Worker, DateTime.Now);
        }

        /// <summary>The one request the server stored for an import, with the pushed record's id.</summary>
        private static void AssertReceived(SyncServerFixture server, string importIdentifier, string recordId)
        {
            // Single demands exactly one stored request for the import, so a record pushed twice
            // fails here just as one never sent.
            var request = server.Received(importIdentifier).Single();
            // Matching goes by local name only, so namespaces in the request do not matter; an id
            // or an instanceID element anywhere in the request may carry the record id.
            Assert.Contains(request.Descendants(), e => (e.Name.LocalName == "id" || e.Name.LocalName == "instanceID") && e.Value == recordId);
        }

        /// <summary>
        /// Here the server runs in its own mono process, started from the repository root with the
        /// README's start line, so the start line and the configuration dialog's connection test
        /// are checked together.
        /// </summary>
        [Fact]
        public void Connection_test_of_the_configuration_dialog_gets_the_login_fault_from_the_server_started_by_its_start_line()
        {
            // An empty folder: the server holds no exports, so a request that gets past the login
            // can only end in EntityNotAvailabel.
            string data = ServicesFixture.NewFolder("mcxt-syncserver-");
            // FreePort opens a listener on port 0, reads the port the system assigned and closes
            // the listener again, so the child process can bind that port.
            int port = SyncServerFixture.FreePort();
            // the start line of the README, run in the repository's root
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(WsSyncJobTests).Assembly.Location), "../../../.."));
            // The executable path is relative, so WorkingDirectory must be the repository root,
            // four folders above the test assembly. UseShellExecute has to be false for
            // RedirectStandardOutput, which lets the test read the server's first output line.
            using (var process = Process.Start(new ProcessStartInfo("mono", string.Format("stubs/SyncServer/bin/Debug/SyncServer.exe --port {0} --data \"{1}\" --user AMT/meier --password geheim", port, data))
                { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = root }))
            {
                try
                {
                    Assert.StartsWith("SyncServer listening on http://localhost:" + port, process.StandardOutput.ReadLine());
                    // Only the address is set; the credentials of each call travel in the token
                    // passed to that call.
                    var settings = new SyncSettings { ServerAddress = "http://localhost:" + port };

                    // as ConfigurationController.ConnectionTestWorkerDoWork asks: an empty token, "OK" only on the login fault
                    var service = new UnifiedExportService(settings);
                    // All three calls ask for the same identifier d0101 in version 1.0, so only
                    // the login decides which fault comes back; each outcome is read from
                    // service.Fault.
                    service.GetUnifiedExportDownloadToken(new UsernameToken(), "d0101", "1.0", null);
                    Assert.Equal(WSFault.AuthenticationFailed, service.Fault);

                    // The server was started with the user AMT/meier while the client sends the
                    // backslash form; with a wrong password the login must still fail.
                    service.GetUnifiedExportDownloadToken(new UsernameToken { UserName = @"AMT\meier", Password = "falsch" }, "d0101", "1.0", null);
                    Assert.Equal(WSFault.AuthenticationFailed, service.Fault);

                    // The same user name with the right password gets past the login, so the
                    // server takes the backslash form for the slash form it was started with. The
                    // empty data folder then yields EntityNotAvailabel instead of a download
                    // token.
                    service.GetUnifiedExportDownloadToken(new UsernameToken { UserName = @"AMT\meier", Password = "geheim" }, "d0101", "1.0", null);
                    Assert.Equal(WSFault.EntityNotAvailabel, service.Fault);
                }
                finally
                {
                    // Kill sits in finally so a failed assertion never leaves the server running
                    // on the port; the data folder is deleted only after the process is gone,
                    // since the server works in it.
                    process.Kill();
                    Directory.Delete(data, true);
                }
            }
        }

        /// <summary>
        /// One job instance is run twice: first with every export the LM settings name, then with
        /// one export file removed.
        /// </summary>
        [Fact]
        public void Server_interfaces_check_passes_with_every_interface_in_its_version_and_fails_on_a_missing_one()
        {
            using (var services = new ServicesFixture(false, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                // The global Fachbereich is set to LM before the settings and the job are made.
                FbGlobal.Current = FbGlobal.MobilFachbereich.LM;
                var fachbereich = new LmFachbereichSettings();
                services.BeginBehindLicenceCheck(fachbereich);
                // ServeEmpty writes an export with an empty root for each definition that has no
                // identifier_version.xml file yet. Every expected interface is then present, and
                // the WsData files keep their content.
                server.ServeEmpty(fachbereich.GetServerExportDefinitions());
                var userSettings = server.NewUserSettings();
                // Made directly rather than through Run, with the token given to the constructor,
                // so the same job can be run again after the data folder changes.
                var job = new SyncJobCheckServerInterfaces(services.Container, userSettings.SyncSettings, userSettings, server.Token);

                Assert.True(job.DoSyncJob(Worker, DateTime.Now).IsSuccessful);

                // Removing this one export file leaves one expected interface without its version
                // on the server.
                File.Delete(Path.Combine(server.DataFolder, "d0118_P_1.6.xml"));
                var result = job.DoSyncJob(Worker, DateTime.Now);

                // A missing interface must give a FatalErrorSyncJobResult, not just any
                // unsuccessful result.
                Assert.IsType<FatalErrorSyncJobResult>(result);
                Assert.False(result.IsSuccessful);
            }
        }

        [Fact]
        public void Catalogs_import_stores_the_entries_of_every_catalog_the_server_holds()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                var fachbereich = new LmFachbereichSettings();
                services.BeginBehindLicenceCheck(fachbereich);
                // Catalogs that WsData holds no file for still get an empty export, so the job
                // finds every default catalog; only the catalogs with data in WsData produce
                // entries.
                server.ServeEmpty(fachbereich.GetDefaultCatalogServerExportDefintions());

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportCatalogsWs>(services, server).IsSuccessful);

                var catalogs = services.Get<ICatalogEntryRepository>();
                // Exactly the two salutations, in the order ListAll gives them for
                // CatalogOrder.coName.
                Assert.Equal(new[] { "Frau", "Herr" }, catalogs.ListAll<AnredenCatalogEntry>(CatalogOrder.coName, false).Select(e => e.Name));
                // The Hersteller is looked up by the external id from the server data, not by a
                // local id.
                var hersteller = catalogs.FindByExternalId<HerstellerCatalogEntry>(9201);
                Assert.Equal("Molkerei Süd", hersteller.Name);
                Assert.Equal("Kuhdorf", hersteller.Ort);
            }
        }

        [Fact]
        public void Checklist_definitions_import_stores_the_definition_with_its_entry()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                // ProzessControl is licensed so that the checklist definitions job is among the
                // active jobs Run picks from.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessControl } });

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportChecklistDefinitionsWs>(services, server).IsSuccessful);

                // Looked up by the server's external id 501.
                var definition = services.Get<IChecklistDefinitionRepository>().FindByExternalId(501);
                Assert.Equal("Hygiene Küche", definition.Name);
                // Single asserts that the definition arrived with exactly one entry.
                Assert.Equal("Handwaschbecken vorhanden", definition.Entries.Single().Name);
            }
        }

        [Fact]
        public void General_settings_import_without_a_licence_keeps_no_stored_licence()
        {
            // CommandLine_UserDirectory is static, so its value is kept here and put back in the
            // finally block for the tests that follow.
            string userDirectory = CommonUtils.CommandLine_UserDirectory;
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                // The user directory now points at the fixture's folder, where the licence file
                // below is written and where the test expects the job to remove it.
                CommonUtils.CommandLine_UserDirectory = services.Folder;
                try
                {
                    services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                    string storedLicence = Path.Combine(services.Folder, "user-license.xml");
                    // Any stored licence file will do; the test only checks that an import without
                    // a licence from the server deletes it.
                    File.WriteAllText(storedLicence, "<license />");
                    var userSettings = server.NewUserSettings();
                    // as SyncController.StartSync runs it before the other jobs, whatever its CanRunSyncJob says
                    var job = new SyncJobImportGeneralSettingsWs(services.Container, userSettings.SyncSettings, userSettings, null);
                    // The job got no token in its constructor, so the token is set here, before it
                    // runs.
                    job.SetUsernameToken(server.Token);

                    // The sync date is the configuration service's initial sync date rather than
                    // the current time.
                    Assert.True(job.DoSyncJob(Worker, services.Get<IConfigurationService>().GetInitialSyncDate()).IsSuccessful);
                    Assert.False(File.Exists(storedLicence));
                }
                finally
                {
                    // Restored even when an assertion fails.
                    CommonUtils.CommandLine_UserDirectory = userDirectory;
                }
            }
        }

        [Fact]
        public void Plugins_import_with_an_empty_list_leaves_no_plugin_permitted()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var userSettings = server.NewUserSettings();
                // as SyncController.SyncViaServer adds it
                var job = new SyncJobImportPluginsWs(services.Container, userSettings.SyncSettings, userSettings, server.Token);

                Assert.True(job.DoSyncJob(Worker, DateTime.Now).IsSuccessful);
                // With nothing permitted by the server, the permission manager must return no
                // permissions at all.
                Assert.Empty(services.Get<IPluginPermissionManager>().GetAllPermissions());
            }
        }

        [Fact]
        public void Probenplan_imports_of_LM_with_Hyg_and_NRKP_store_their_positions()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                // All three sampling plan bundles are licensed; without any one of them, Run would
                // not find the matching job.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings
                {
                    LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSamplingPlan, LicensedProcessBundle.ProzessHygSamplingplan, LicensedProcessBundle.ProzessNrkpSamplingPlan }
                });

                // The three jobs run one after the other into the same services, each filling its
                // own position repository.
                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanWs>(services, server).IsSuccessful);
                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanHygWs>(services, server).IsSuccessful);
                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanNrkpWs>(services, server).IsSuccessful);

                // Each position is looked up by the external id its WsData export gives.
                var lm = services.Get<ILmProbenplanPositionRepository>().FindByExternalId("PP-LM-1");
                Assert.Equal("Speiseeis", lm.Bezeichnung);
                Assert.Equal("E-1", lm.NummerExtern);
                Assert.Equal("Tupferproben Küche", services.Get<IHygProbenplanPositionRepository>().FindByExternalId("PP-HYG-1").Bezeichnung);
                Assert.Equal("Rückstände Schwein", services.Get<INrkpProbenplanPositionRepository>().FindByExternalId("PP-NRKP-1").Bezeichnung);

                // Imports that fail, here because the server no longer serves the plans, keep the stored positions.
                foreach (var export in new[] { "d0118_P_1.6.xml", "d0118_HYG_1.1.xml", "d0118_NRKP_1.1.xml" })
                    File.Delete(Path.Combine(server.DataFolder, export));
                // With the exports gone each job fails, yet the positions of the first runs are
                // still found, so a failed import removes nothing already stored.
                Assert.False(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanWs>(services, server).IsSuccessful);
                Assert.False(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanHygWs>(services, server).IsSuccessful);
                Assert.False(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanNrkpWs>(services, server).IsSuccessful);
                Assert.NotNull(services.Get<ILmProbenplanPositionRepository>().FindByExternalId("PP-LM-1"));
                Assert.NotNull(services.Get<IHygProbenplanPositionRepository>().FindByExternalId("PP-HYG-1"));
                Assert.NotNull(services.Get<INrkpProbenplanPositionRepository>().FindByExternalId("PP-NRKP-1"));
            }
        }

        [Fact]
        public void Probenplan_import_of_FM_stores_its_position()
        {
            // The FM services use the same SyncJobImportProbenplanWs job type as LM; here it
            // stores into the FM position repository.
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.FM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new FmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSamplingPlan } });

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanWs>(services, server).IsSuccessful);

                // The FM position must come back with the amount 2 given in its export.
                Assert.Equal(2, services.Get<IFmProbenplanPositionRepository>().FindByExternalId("PP-FM-1").Amount);
            }
        }

        [Fact]
        public void Rechtsnormen_import_stores_norm_text_and_reference()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                // The Rechtsnormen flag is switched on in the licence info the check left behind,
                // before Run takes the active jobs.
                services.Get<IConfigurationService>().GetLicenseInfo().RechtsnormenEnabled = true;

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportRechtsnormenWs>(services, server).IsSuccessful);

                var texts = services.Get<IRechtsnormTextRepository>();
                Assert.Equal("Lebensmittelhygiene-Verordnung", services.Get<IRechtsnormRepository>().FindByExternalId("RN-1").Name);
                Assert.Equal("§ 3 Allgemeine Hygieneanforderungen", texts.FindByExternalId("RT-1").Name);
                // The reference is looked up through the text repository by its own external id
                // and must carry the destination key lmhv-4.
                Assert.Equal("lmhv-4", texts.FindRechtsnormTextVerweisByExternalId("RV-1").DestKey);
            }
        }

        [Fact]
        public void Textbausteine_import_stores_the_text_blocks()
        {
            // The static switch is saved here, turned on only around the run and restored in
            // finally, before the assertions, which read only the repository.
            bool textBlocks = TextBlockService.IsTextBlockEnabled;
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                // as ApplicationController sets it from the licence
                TextBlockService.IsTextBlockEnabled = true;
                try
                {
                    Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportTextbausteineWs>(services, server).IsSuccessful);
                }
                finally
                {
                    TextBlockService.IsTextBlockEnabled = textBlocks;
                }

                var textBausteine = services.Get<ITextBausteinRepository>();
                Assert.Equal("Guten Tag", textBausteine.FindByExternalId("TB-1").Content);
                Assert.Equal("Mit freundlichen Grüßen", textBausteine.FindByExternalId("TB-2").Content);
            }
        }

        [Fact]
        public void Betriebe_import_stores_the_Betriebe_then_the_favourite()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportBetriebeWs>(services, server).IsSuccessful);

                var betriebe = services.Get<IBetriebRepository>();
                var lindenhof = betriebe.FindByExternalId("B-1");
                Assert.Equal("Metzgerei Lindenhof", lindenhof.Bezeichnung);
                // B-1 comes out a favourite and B-2 not, so the favourite mark is set on Betriebe
                // that the same run stored.
                Assert.True(lindenhof.IsFavorit);
                Assert.False(betriebe.FindByExternalId("B-2").IsFavorit);
            }
        }

        [Fact]
        public void Documents_import_stores_the_document_with_its_content()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportAttachedFilesWs>(services, server).IsSuccessful);

                var files = services.Get<IAttachedFileRepository>();
                // The document is found by the id DOK-1 itself, not by an external id.
                var file = files.FindById("DOK-1");
                Assert.Equal("merkblatt.txt", file.FileName);
                // The content is kept as bytes; decoded as UTF-8 it must equal the export's text.
                Assert.Equal("Hygiene", Encoding.UTF8.GetString(files.LoadContentOfAttachedFile(file)));
            }
        }

        /// <summary>
        /// A Betrieb edited in the client, stored as BetriebController.StoreBetrieb stores it (the controller does not
        /// load under Mono), goes to the server with its changed core data once, and not again.
        /// </summary>
        [Fact]
        public void Betriebe_export_sends_an_edited_Betrieb_with_its_core_data_once()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var repository = services.Get<IBetriebRepository>();
                // The Betrieb is read back so that the stored instance is edited. It is then
                // marked modified, with changed core data, as the controller leaves it before
                // storing.
                var betrieb = repository.FindById(services.StoreBetrieb().Id);
                betrieb.Bezeichnung = "Metzgerei Lindenhof am Markt";
                betrieb.State = MutableState.Modified;
                betrieb.IsBetriebDatenChanged = true;
                repository.Store(betrieb);

                // Run twice: the first run sends the Betrieb and sets it TRANSMITTED, and the
                // second must still succeed.
                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportBetriebeWs>(services, server).IsSuccessful);
                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportBetriebeWs>(services, server).IsSuccessful);

                // The Single in AssertReceived shows that only one request reached the server over
                // both runs.
                AssertReceived(server, "Betriebe", "B-17");
                // The request must carry the new name in its bezeichnung element.
                Assert.Contains(server.Received("Betriebe").Single().Descendants(), e => e.Name.LocalName == "bezeichnung" && e.Value == "Metzgerei Lindenhof am Markt");
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(betrieb.Id).State);
            }
        }

        /// <summary>
        /// A push the server does not take (its import is not in imports.txt) is answered with the status error and a
        /// message; the record keeps that message with TRANSMISSION_FAILED.
        /// </summary>
        [Fact]
        public void Export_the_server_does_not_take_leaves_the_record_failed_with_the_servers_message()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                // The Betrieb is stored in state OPEN so that the export job tries to push it.
                var betrieb = services.StoreBetrieb(MutableState.OPEN);
                string imports = Path.Combine(server.DataFolder, "imports.txt");
                // Every line of imports.txt that begins with "Betriebe " is dropped and the rest
                // written back, so the server refuses the Betriebe import while all others stay
                // accepted.
                File.WriteAllLines(imports, File.ReadAllLines(imports).Where(line => !line.StartsWith("Betriebe ")));

                Assert.False(Run<AbstractWsExportSyncJob, SyncJobExportBetriebeWs>(services, server).IsSuccessful);

                var failed = services.Get<IBetriebRepository>().FindById(betrieb.Id);
                Assert.Equal(MutableState.TRANSMISSION_FAILED, failed.State);
                // The record keeps the server's message as AdditionalStateText; only its end is
                // checked, which names the import and its version 1.8.
                Assert.EndsWith(" import Betriebe 1.8 not offered", failed.AdditionalStateText);
                // A refused push is not stored among the received requests.
                Assert.Empty(server.Received("Betriebe"));
            }
        }

        [Fact]
        public void Betriebsbesuch_export_sends_the_visit_and_sets_it_sent()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                // The visit refers to a stored Betrieb and carries a fresh Account; its Id is read
                // after Store for the checks below.
                var besuch = new BetriebsBesuch { Betrieb = services.StoreBetrieb(), Name = "Besuch Eiscafe", StartTime = new DateTime(2024, 5, 2, 9, 0, 0), Account = new Account() };
                services.Get<IBetriebsBesuchRepository>().Store(besuch);

                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportBetriebsBesuchWs>(services, server).IsSuccessful);

                AssertReceived(server, "Betriebsbesuch", besuch.Id);
                Assert.Equal(MutableState.TRANSMITTED, services.Get<IBetriebsBesuchRepository>().FindById(besuch.Id).State);
            }
        }

        [Fact]
        public void WeitereTaetigkeit_export_sends_the_activity_and_sets_it_sent()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessOtherActivity } });
                var art = new WeitereTaetigkeitsArtenCatalogEntry { Name = "Beratung", Code = "B", ExternalId = 9501 };
                // The activity type is stored as a catalog entry before the activity that refers
                // to it.
                services.Get<ICatalogEntryRepository>().Store(art);
                var taetigkeit = new WeitereTaetigkeit { Betrieb = services.StoreBetrieb(), Bezeichnung = "Beratung", StartTime = new DateTime(2024, 5, 2, 9, 0, 0), Account = new Account(), WeitereTaetigkeitArt = art };
                services.Get<IWeitereTaetigkeitRepository>().Store(taetigkeit);

                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportWeitereTaetigkeitWs>(services, server).IsSuccessful);

                AssertReceived(server, "WeitereTaetigkeit", taetigkeit.Id);
                Assert.Equal(MutableState.TRANSMITTED, services.Get<IWeitereTaetigkeitRepository>().FindById(taetigkeit.Id).State);
            }
        }

        [Fact]
        public void Lm_Hygiene_and_Nrkp_sample_exports_send_the_samples_and_set_them_sent()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                // Only the sampling bundle is licensed, yet Run must find all three sample jobs;
                // the Hyg and Nrkp form names are set in the settings as well.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSampling }, HygProbenahmeForm = "hygftNI", NrkpProbenahmeForm = "nrkp" });
                var betrieb = services.StoreBetrieb();
                var lm = new LmProbenahme { Betrieb = betrieb, Nummer = "LM-2024-7", StartTime = new DateTime(2024, 5, 6, 9, 30, 0) };
                var hyg = new HygProbenahme { Betrieb = betrieb, Nummer = "HYG-2024-8", StartTime = new DateTime(2024, 5, 7, 10, 0, 0) };
                var nrkp = new NrkpProbenahme { Betrieb = betrieb, Nummer = "NRKP-2024-9", StartTime = new DateTime(2024, 5, 8, 11, 0, 0) };
                services.Get<ILmProbenahmeRepository>().Store(lm);
                services.Get<IHygProbenahmeRepository>().Store(hyg);
                services.Get<INrkpProbenahmeRepository>().Store(nrkp);

                // Each of the three kinds must arrive under its own import: LmProbenahme,
                // HygProbenahme and NrkpProbenahme.
                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportProbenahmeWs>(services, server).IsSuccessful);
                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportHygieneProbenahmeWs>(services, server).IsSuccessful);
                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportNrkpProbenahmeWs>(services, server).IsSuccessful);

                AssertReceived(server, "LmProbenahme", lm.Id);
                AssertReceived(server, "HygProbenahme", hyg.Id);
                AssertReceived(server, "NrkpProbenahme", nrkp.Id);
                Assert.Equal(MutableState.TRANSMITTED, services.Get<ILmProbenahmeRepository>().FindById(lm.Id).State);
                Assert.Equal(MutableState.TRANSMITTED, services.Get<IHygProbenahmeRepository>().FindById(hyg.Id).State);
                Assert.Equal(MutableState.TRANSMITTED, services.Get<INrkpProbenahmeRepository>().FindById(nrkp.Id).State);
            }
        }

        [Fact]
        public void Fm_sample_export_sends_the_sample_and_sets_it_sent()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.FM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new FmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSampling } });
                var fm = new FmProbenahme { Betrieb = services.StoreBetrieb(), Nummer = "FM-2024-3", StartTime = new DateTime(2024, 6, 1, 8, 15, 0) };
                services.Get<IFmProbenahmeRepository>().Store(fm);

                // Under FM the same SyncJobExportProbenahmeWs type sends the FM sample, which the
                // server stores under FmProbenahme.
                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportProbenahmeWs>(services, server).IsSuccessful);

                AssertReceived(server, "FmProbenahme", fm.Id);
                Assert.Equal(MutableState.TRANSMITTED, services.Get<IFmProbenahmeRepository>().FindById(fm.Id).State);
            }
        }

        [Fact]
        public void Textbausteine_export_sends_the_edited_text_block_and_sets_it_sent()
        {
            bool textBlocks = TextBlockService.IsTextBlockEnabled;
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var repository = services.Get<ITextBausteinRepository>();
                // made in the client and stored as TextbausteineController.FinishTextblocks stores it
                var textBaustein = new TextBaustein { Name = "Hinweis", Content = "Bitte um Rückruf", Context = "BEMERKUNG", Edit = true, State = MutableState.Edited };
                // Stored with Edit set and the state Edited, as the controller leaves a text block
                // made in the client.
                repository.Store(textBaustein);
                // Switched on only for the run, then restored in the finally block.
                TextBlockService.IsTextBlockEnabled = true;
                try
                {
                    Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportTextbausteineWs>(services, server).IsSuccessful);
                }
                finally
                {
                    TextBlockService.IsTextBlockEnabled = textBlocks;
                }

                AssertReceived(server, "Textbausteine", textBaustein.Id);
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(textBaustein.Id).State);
            }
        }

        [Fact]
        public void Attached_file_export_uploads_the_file_and_sets_it_sent()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                // The Kontrolle that the file belongs to is stored as TRANSMITTED before the file
                // is attached to it.
                var kontrolle = new LmKontrolle { Betrieb = services.StoreBetrieb(), StartTime = new DateTime(2024, 5, 2, 10, 0, 0), Account = new Account(), State = MutableState.TRANSMITTED };
                services.Get<ILmKontrolleRepository>().Store(kontrolle);
                var file = new AttachedFile { FileName = "lageplan.txt", FileType = AttachedFileType.afGeneric, Remark = "Lageplan" };
                var files = services.Get<IAttachedFileRepository>();
                // Store takes the owning Kontrolle's id along with the file.
                files.Store(file, kontrolle.Id);

                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportAttachedFileWs>(services, server).IsSuccessful);

                // File uploads arrive at the server under the import DateiUpload.
                AssertReceived(server, "DateiUpload", file.Id);
                Assert.Equal(MutableState.TRANSMITTED, files.FindById(file.Id).State);
            }
        }

        [Fact]
        public void Kontrolle_export_sends_the_Kontrolle_and_sets_it_sent()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessControl } });
                var catalogs = services.Get<ICatalogEntryRepository>();
                // Each catalog entry gets its own ExternalId, 9601 to 9605, so the request shows
                // which reference was sent from which entry.
                var art = new KontrollartenCatalogEntry { Name = "Planmäßige Kontrolle", Code = "P", ExternalId = 9601 };
                var platz = new EntnahmeplatzCatalogEntry { Name = "Küche", Code = "K", ExternalId = 9602 };
                var punktArt = new KontrollPunkteCatalogEntry { Name = "Reinigung mangelhaft", Code = "KP1", ExternalId = 9603 };
                var massnahmeArt = new MassnahmenCatalogEntry { Name = "Verwarnung", Code = "V", ExternalId = 9604, IsFormell = true };
                var status = new MassnahmeStatusCatalogEntry { Name = "Offen", Code = "O", ExternalId = 9605 };
                catalogs.Store(art);
                catalogs.Store(platz);
                catalogs.Store(punktArt);
                catalogs.Store(massnahmeArt);
                catalogs.Store(status);
                // The Kontrolle refers to the Kontrollart; the area, its point and the measure
                // that follow refer to the other four entries.
                var kontrolle = new LmKontrolle { Betrieb = services.StoreBetrieb(), StartTime = new DateTime(2024, 5, 2, 10, 0, 0), Aktenzeichen = "AZ-1", Account = new Account(), KontrollArt = art };
                var bereich = new LmKontrollBereich { EntnahmeplatzCatalogEntry = platz, IsKontrolliert = true };
                bereich.KontrollPunkte.Add(new LmKontrollPunkt { KontrollPunkteCatalogEntry = punktArt, IsKontrolliert = true });
                kontrolle.KontrollBereiche.Add(bereich);
                kontrolle.Massnahmen.Add(new Massnahme { Betrieb = kontrolle.Betrieb, Taetigkeit = kontrolle, Datum = kontrolle.StartTime, MassnahmenCatalogEntry = massnahmeArt, StatusMassnahme = status });
                services.Get<ILmKontrolleRepository>().Store(kontrolle);

                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportKontrolleWs>(services, server).IsSuccessful);

                AssertReceived(server, "LmKontrolle", kontrolle.Id);
                // The catalog entries go out by the ExternalId the stored Kontrolle reads back.
                var sent = server.Received("LmKontrolle").Single().Descendants().ToList();
                // sid finds the first element anywhere in the request with the given local name
                // and returns the value of its one sid child; First and Single fail the test if
                // either is missing.
                Func<string, string> sid = name => sent.First(e => e.Name.LocalName == name).Elements().Single(e => e.Name.LocalName == "sid").Value;
                // Traced: taetigkeitsArt must hold 9601 from the Kontrollart, bereichsart 9602
                // from the Entnahmeplatz, kontrollpunktArt 9603, massnahmeart 9604 and
                // massnahmeStatus 9605.
                Assert.Equal(new[] { "9601", "9602", "9603", "9604", "9605" }, new[] { "taetigkeitsArt", "bereichsart", "kontrollpunktArt", "massnahmeart", "massnahmeStatus" }.Select(sid));
                // IsFormell of the measure's catalog entry must appear as a formell element with
                // the value true.
                Assert.Contains(sent, e => e.Name.LocalName == "formell" && e.Value == "true");
                Assert.Equal(MutableState.TRANSMITTED, services.Get<ILmKontrolleRepository>().FindById(kontrolle.Id).State);
            }
        }

        [Fact]
        public void Risk_assessment_export_sends_the_result_and_sets_it_sent()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessRiskAssessment } });
                var betrieb = services.StoreBetrieb();
                // Stored as TRANSMITTED before the result that refers to it.
                var kontrolle = new LmKontrolle { Betrieb = betrieb, StartTime = new DateTime(2024, 5, 2, 10, 0, 0), Account = new Account(), State = MutableState.TRANSMITTED };
                services.Get<ILmKontrolleRepository>().Store(kontrolle);
                var catalogs = services.Get<ICatalogEntryRepository>();
                // The references are built bottom up: the checklist, then the assessment type
                // pointing at it, then the risk class pointing at the type, each stored before the
                // next.
                var checkList = new CheckListCatalogEntry { Name = "Risiko", Code = "R1", ExternalId = 9701 };
                catalogs.Store(checkList);
                var beurteilungsart = new RisikoBeurteilungsartenCatalogEntry { Name = "Lebensmittel", Code = "LM", ExternalId = 9702, CheckListCatalogEntry = checkList };
                catalogs.Store(beurteilungsart);
                var klasse = new RisikoKlassenCatalogEntry { Name = "Klasse 3", Code = "3", ExternalId = 9703, RangeEnd = 150, RisikoBeurteilungsartenCatalogEntry = beurteilungsart,
                    DeadLine = new DeadLine { Unit = DeadLineUnit.dluMonths, Value = 12 } };
                catalogs.Store(klasse);
                var betriebsart = new Betriebsart { Betrieb = betrieb, Name = "Eisdiele" };
                services.Get<IBetriebsartRepository>().Store(betriebsart);
                // The one class entry serves both as the result's risk class and as its
                // CalcMethod2CatalogEntry.
                var result = new RiskAssessmentResult { Betrieb = betrieb, Kontrolle = kontrolle, Datum = new DateTime(2024, 5, 2), PointResult = 120.5,
                    RisikoBeurteilungsartenCatalogEntry = beurteilungsart, RisikoKlassenCatalogEntry = klasse, CalcMethod2CatalogEntry = klasse, RisikoBetriebsart = betriebsart };
                var repository = services.Get<IRiskAssessmentRepository>();
                repository.Store(result);

                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportRiskAssessmentResultWs>(services, server).IsSuccessful);

                // Risk assessment results arrive under the import Risikobeurteilung.
                AssertReceived(server, "Risikobeurteilung", result.Id);
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(result.Id).State);
            }
        }

        [Fact]
        public void Client_statistics_export_sends_the_statistics()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());

                // No record is prepared here; the job must succeed with nothing stored beforehand.
                Assert.True(Run<AbstractWsExportSyncJob, SyncJobExportClientStatisticsWs>(services, server).IsSuccessful);

                // The single ClientStatistics request must hold exactly one
                // clientStatisticsInstance element.
                Assert.Single(server.Received("ClientStatistics").Single().Descendants().Where(e => e.Name.LocalName == "clientStatisticsInstance"));
            }
        }
    }
}
