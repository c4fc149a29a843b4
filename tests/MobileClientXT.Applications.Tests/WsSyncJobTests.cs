using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Import;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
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
        private static BackgroundWorker Worker => new BackgroundWorker { WorkerReportsProgress = true };

        [Fact]
        public void Connection_test_of_the_configuration_dialog_gets_the_login_fault_from_the_server_started_by_its_start_line()
        {
            string data = ServicesFixture.NewFolder("mcxt-syncserver-");
            int port = SyncServerFixture.FreePort();
            using (var process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --data \"{2}\" --user AMT/meier --password geheim",
                typeof(SyncServer.Server).Assembly.Location, port, data)) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    Assert.StartsWith("SyncServer listening on http://localhost:" + port, process.StandardOutput.ReadLine());
                    var settings = new SyncSettings { ServerAddress = "http://localhost:" + port };

                    // as ConfigurationController.ConnectionTestWorkerDoWork asks: an empty token, "OK" only on the login fault
                    var service = new UnifiedExportService(settings);
                    service.GetUnifiedExportDownloadToken(new UsernameToken(), "d0101", "1.0", null);
                    Assert.Equal(WSFault.AuthenticationFailed, service.Fault);

                    service.GetUnifiedExportDownloadToken(new UsernameToken { UserName = @"AMT\meier", Password = "falsch" }, "d0101", "1.0", null);
                    Assert.Equal(WSFault.AuthenticationFailed, service.Fault);

                    service.GetUnifiedExportDownloadToken(new UsernameToken { UserName = @"AMT\meier", Password = "geheim" }, "d0101", "1.0", null);
                    Assert.Equal(WSFault.EntityNotAvailabel, service.Fault);
                }
                finally
                {
                    process.Kill();
                    Directory.Delete(data, true);
                }
            }
        }

        [Fact]
        public void Server_interfaces_check_passes_with_every_interface_in_its_version_and_fails_on_a_missing_one()
        {
            using (var services = new ServicesFixture(false, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                FbGlobal.Current = FbGlobal.MobilFachbereich.LM;
                var fachbereich = new LmFachbereichSettings();
                services.BeginBehindLicenceCheck(fachbereich);
                server.ServeEmpty(fachbereich.GetServerExportDefinitions());
                var userSettings = server.NewUserSettings();
                var job = new SyncJobCheckServerInterfaces(services.Container, userSettings.SyncSettings, userSettings, server.Token);

                Assert.True(job.DoSyncJob(Worker, DateTime.Now).IsSuccessful);

                File.Delete(Path.Combine(server.DataFolder, "d0118_P_1.6.xml"));
                var result = job.DoSyncJob(Worker, DateTime.Now);

                Assert.IsType<FatalErrorSyncJobResult>(result);
                Assert.False(result.IsSuccessful);
            }
        }
        /// <summary>The job of type TJob as SyncController.GetActiveSyncJobs gives it, run once against the server.</summary>
        private static SyncJobResult Run<TKind, TJob>(ServicesFixture services, SyncServerFixture server) where TKind : AbstractSyncJob where TJob : TKind
        {
            var userSettings = server.NewUserSettings();
            return services.GetActiveSyncJobs<TKind>(userSettings, server.Token).OfType<TJob>().Single().DoSyncJob(Worker, DateTime.Now);
        }

        [Fact]
        public void Catalogs_import_stores_the_entries_of_every_catalog_the_server_holds()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                var fachbereich = new LmFachbereichSettings();
                services.BeginBehindLicenceCheck(fachbereich);
                server.ServeEmpty(fachbereich.GetDefaultCatalogServerExportDefintions());

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportCatalogsWs>(services, server).IsSuccessful);

                var catalogs = services.Get<ICatalogEntryRepository>();
                Assert.Equal(new[] { "Frau", "Herr" }, catalogs.ListAll<AnredenCatalogEntry>(CatalogOrder.coName, false).Select(e => e.Name));
                var hersteller = catalogs.FindByExternalId<HerstellerCatalogEntry>(9201);
                Assert.Equal("Molkerei Süd", hersteller.Name);
                Assert.Equal("Kuhdorf", hersteller.Ort);
            }
        }

        [Fact]
        public void Checklist_definitions_import_stores_the_definition_with_its_column_and_entry()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessControl } });

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportChecklistDefinitionsWs>(services, server).IsSuccessful);

                var definition = services.Get<IChecklistDefinitionRepository>().FindByExternalId(501);
                Assert.Equal("Hygiene Küche", definition.Name);
                Assert.Equal("erfüllt", definition.Columns.Single().Caption);
                Assert.Equal("Handwaschbecken vorhanden", definition.Entries.Single().Name);
            }
        }

        [Fact]
        public void General_settings_import_without_a_licence_keeps_no_stored_licence()
        {
            string userDirectory = CommonUtils.CommandLine_UserDirectory;
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                CommonUtils.CommandLine_UserDirectory = services.Folder;
                try
                {
                    services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                    string storedLicence = Path.Combine(services.Folder, "user-license.xml");
                    File.WriteAllText(storedLicence, "<license />");
                    var userSettings = server.NewUserSettings();
                    // as SyncController.StartSync runs it before the other jobs, whatever its CanRunSyncJob says
                    var job = new SyncJobImportGeneralSettingsWs(services.Container, userSettings.SyncSettings, userSettings, null);
                    job.SetUsernameToken(server.Token);

                    Assert.True(job.DoSyncJob(Worker, services.Get<IConfigurationService>().GetInitialSyncDate()).IsSuccessful);
                    Assert.False(File.Exists(storedLicence));
                }
                finally
                {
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
                Assert.Empty(services.Get<IPluginPermissionManager>().GetAllPermissions());
            }
        }

        [Fact]
        public void Probenplan_imports_of_LM_with_Hyg_and_NRKP_store_their_positions()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings
                {
                    LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSamplingPlan, LicensedProcessBundle.ProzessHygSamplingplan, LicensedProcessBundle.ProzessNrkpSamplingPlan }
                });

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanWs>(services, server).IsSuccessful);
                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanHygWs>(services, server).IsSuccessful);
                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanNrkpWs>(services, server).IsSuccessful);

                var lm = services.Get<ILmProbenplanPositionRepository>().FindByExternalId("PP-LM-1");
                Assert.Equal("Speiseeis", lm.Bezeichnung);
                Assert.Equal("E-1", lm.NummerExtern);
                Assert.Equal("Tupferproben Küche", services.Get<IHygProbenplanPositionRepository>().FindByExternalId("PP-HYG-1").Bezeichnung);
                Assert.Equal("Rückstände Schwein", services.Get<INrkpProbenplanPositionRepository>().FindByExternalId("PP-NRKP-1").Bezeichnung);
            }
        }

        [Fact]
        public void Probenplan_import_of_FM_stores_its_position()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.FM))
            using (var server = new SyncServerFixture())
            {
                services.BeginBehindLicenceCheck(new FmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSamplingPlan } });

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportProbenplanWs>(services, server).IsSuccessful);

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
                services.Get<IConfigurationService>().GetLicenseInfo().RechtsnormenEnabled = true;

                Assert.True(Run<AbstractWsImportSyncJob, SyncJobImportRechtsnormenWs>(services, server).IsSuccessful);

                var texts = services.Get<IRechtsnormTextRepository>();
                Assert.Equal("Lebensmittelhygiene-Verordnung", services.Get<IRechtsnormRepository>().FindByExternalId("RN-1").Name);
                Assert.Equal("RN-1", texts.FindByExternalId("RT-1").Rechtsnorm.ExternalId);
                Assert.Equal("lmhv-4", texts.FindRechtsnormTextVerweisByExternalId("RV-1").DestKey);
            }
        }

        [Fact]
        public void Textbausteine_import_stores_the_text_blocks()
        {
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
    }
}
