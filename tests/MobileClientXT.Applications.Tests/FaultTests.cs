using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Export;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>Faults seen through the sync jobs as the program runs them.</summary>
    public class FaultTests
    {
        /// <summary>
        /// A Betrieb edited in the client (stored as BetriebController.StoreBetrieb stores it; the controller does not
        /// load under Mono) is written by the Betriebe file export with its core data once, and not again; an imported,
        /// unchanged Betrieb is not written.
        /// </summary>
        [Fact]
        public void Betriebe_file_export_sends_an_edited_Betrieb_with_its_core_data_once()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var repository = services.Get<IBetriebRepository>();
                var importiert = new Betrieb { Bezeichnung = "Baeckerei Sonnenblume", ExternalId = "B-2", State = MutableState.Added };
                repository.Store(importiert);
                var betrieb = new Betrieb { Bezeichnung = "Metzgerei Lindenhof", ExternalId = "B-1", State = MutableState.Added };
                repository.Store(betrieb);
                betrieb = repository.FindById(betrieb.Id);
                betrieb.Bezeichnung = "Metzgerei Lindenhof am Markt";
                betrieb.State = MutableState.Modified;
                betrieb.IsBetriebDatenChanged = true;
                repository.Store(betrieb);

                var userSettings = services.Get<IConfigurationService>().GetUserSettings();
                userSettings.SyncSettings.ExportDirectory = Directory.CreateDirectory(Path.Combine(services.Folder, "export")).FullName;
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportBetriebeFile>().Single();

                Assert.True(job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now).IsSuccessful);
                string file = Directory.GetFiles(userSettings.SyncSettings.ExportDirectory).Single();
                Assert.StartsWith("BETRIEB-" + betrieb.Id + "-", Path.GetFileName(file));
                Assert.Contains("<bezeichnung>Metzgerei Lindenhof am Markt</bezeichnung>", File.ReadAllText(file));
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(betrieb.Id).State);

                Assert.True(job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now).IsSuccessful);
                Assert.Single(Directory.GetFiles(userSettings.SyncSettings.ExportDirectory));
            }
        }
    }
}
