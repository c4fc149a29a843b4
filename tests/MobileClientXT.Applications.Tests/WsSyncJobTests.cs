using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services.SyncJobs;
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
    }
}
