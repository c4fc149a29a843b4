/*
 * Composes the services with a database, licenses the LM Fachbereich for the risk assessment
 * bundle and takes the risk assessment result export from the fixture's job factory. It then runs
 * that job against a temp path that was never created and reads the file-specific fault fields of
 * its result.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Export;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// A file export job as the program builds it: without an existing export directory it writes
    /// nothing and fails with the localised reason.
    /// </summary>
    public class FileExportSyncJobTests
    {
        [Fact]
        public void File_export_without_export_directory_fails_with_the_reason()
        {
            // The database is needed here because only then does the fixture set FbGlobal.Current,
            // which GetActiveSyncJobs passes to CanRunSyncJob.
            using (var services = new ServicesFixture(true))
            {
                // Puts these licence settings into the configuration service, the same service
                // GetActiveSyncJobs hands to CanRunSyncJob.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessRiskAssessment } });
                // A GUID suffix under the temp folder gives a path that no earlier run can have
                // created.
                var userSettings = new UserSettings { SyncSettings = new SyncSettings { ExportDirectory = Path.Combine(Path.GetTempPath(), "mcxt-no-export-" + Guid.NewGuid().ToString("N")) } };
                // Single throws unless exactly one job of this type survives the CanRunSyncJob
                // filter, so a licensing mismatch also fails the test here.
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportRiskAssessmentResultFile>().Single();

                // The result is cast to FileSyncJobResult so that its FileSyncFault and
                // CustomFaultMessage can be read.
                var result = (FileSyncJobResult)job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now);

                Assert.False(result.IsSuccessful);
                Assert.Equal(FileSyncFault.UnknowError, result.FileSyncFault);
                // This is the same text that LocalizationTests finds under
                // AbstractSync_NoExportDirectory in SyncJobsRes.
                Assert.Equal("Exportverzeichnis noch nicht angegeben", result.CustomFaultMessage);
                // The job must not create the missing directory itself.
                Assert.False(Directory.Exists(userSettings.SyncSettings.ExportDirectory));
            }
        }
    }
}
