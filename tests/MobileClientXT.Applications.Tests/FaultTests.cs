/*
 * Runs the program's sync jobs and its start-up clean-up against a ServicesFixture, with each test
 * owning its fixture in a using block. Each test first calls BeginBehindLicenceCheck with
 * Fachbereich settings, then stores entities through repositories taken from the fixture. It then
 * runs the job or service and checks what the repositories and the folders hold afterwards. The
 * export test sets the export folder on the user settings the configuration service returns, and
 * draws the job list from those same settings. The clean-up test composes a process service,
 * declared below, that throws on every call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.ProcessService;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Export;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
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
                // Called before any repository is taken, as in every test of both test classes.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var repository = services.Get<IBetriebRepository>();
                // Stored once as Added and never edited, so it is the imported, unchanged Betrieb
                // the summary speaks of.
                var importiert = new Betrieb { Bezeichnung = "Baeckerei Sonnenblume", ExternalId = "B-2", State = MutableState.Added };
                repository.Store(importiert);
                var betrieb = new Betrieb { Bezeichnung = "Metzgerei Lindenhof", ExternalId = "B-1", State = MutableState.Added };
                repository.Store(betrieb);
                // Reloaded before the edit, so the change is made on the stored record rather than
                // on the object that was just inserted.
                betrieb = repository.FindById(betrieb.Id);
                betrieb.Bezeichnung = "Metzgerei Lindenhof am Markt";
                // Modified together with IsBetriebDatenChanged marks the edit as a change of core
                // data.
                betrieb.State = MutableState.Modified;
                betrieb.IsBetriebDatenChanged = true;
                repository.Store(betrieb);

                var userSettings = services.Get<IConfigurationService>().GetUserSettings();
                // The folder is created first and its full path set on the same settings object
                // the job list is built from.
                userSettings.SyncSettings.ExportDirectory = Directory.CreateDirectory(Path.Combine(services.Folder, "export")).FullName;
                // Single fails the test if the active file-export jobs hold no Betriebe export
                // job, or more than one.
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportBetriebeFile>().Single();

                // Progress reports are allowed, since BackgroundWorker.ReportProgress throws when
                // WorkerReportsProgress is false.
                Assert.True(job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now).IsSuccessful);
                // Exactly one file: the edited Betrieb's. The unchanged one produced none.
                string file = Directory.GetFiles(userSettings.SyncSettings.ExportDirectory).Single();
                // The name begins with BETRIEB-, the record's Id and a dash; the rest of the name
                // is not checked.
                Assert.StartsWith("BETRIEB-" + betrieb.Id + "-", Path.GetFileName(file));
                Assert.Contains("<bezeichnung>Metzgerei Lindenhof am Markt</bezeichnung>", File.ReadAllText(file));
                // After the write the stored state is TRANSMITTED, and the second run below adds
                // no file.
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(betrieb.Id).State);

                // A second run still succeeds, and the folder keeps its single file.
                Assert.True(job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now).IsSuccessful);
                Assert.Single(Directory.GetFiles(userSettings.SyncSettings.ExportDirectory));
            }
        }

        /// <summary>
        /// The clean-up App runs at start deletes sent risk assessments older than the risk assessment retention, not
        /// the Kontrolle retention.
        /// </summary>
        [Fact]
        public void Clean_up_deletes_sent_risk_assessments_past_their_own_retention()
        {
            // LM Fachbereich, with the stub below composed as the process service.
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM, typeof(ProcessServiceWithoutWpf)))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var userSettings = services.Get<IConfigurationService>().GetUserSettings();
                // Kontrolle retention is one year and risk assessment retention is 30 days. A
                // result 60 days old is past 30 days but within one year, so only the risk
                // assessment setting can delete it.
                userSettings.KontrolleValidityUnit = DeadLineUnit.dluYears;
                userSettings.KontrolleValidityValue = 1;
                userSettings.RisikoValidityUnit = DeadLineUnit.dluDays;
                userSettings.RisikoValidityValue = 30;
                var betriebOld = new Betrieb { Bezeichnung = "Baeckerei Sonnenblume", ExternalId = "B-18", State = MutableState.CLOSED };
                services.Get<IBetriebRepository>().Store(betriebOld);
                var betriebRecent = services.StoreBetrieb();
                var repository = services.Get<IRiskAssessmentRepository>();
                // 60 days back is past the 30 days, 10 days back is not. Both are TRANSMITTED, so
                // both count as sent.
                repository.Store(new RiskAssessmentResult { Betrieb = betriebOld, Datum = DateTime.Today.AddDays(-60), State = MutableState.TRANSMITTED });
                repository.Store(new RiskAssessmentResult { Betrieb = betriebRecent, Datum = DateTime.Today.AddDays(-10), State = MutableState.TRANSMITTED });

                // Runs the clean-up for the current Fachbereich.
                services.Get<ICleanUpService>().CleanUp(FbGlobal.Current);

                // Null means the 60-day-old result is gone; the 10-day-old one is still found.
                Assert.Null(repository.FindLastByBetrieb(betriebOld));
                Assert.NotNull(repository.FindLastByBetrieb(betriebRecent));
            }
        }

        /// <summary>
        /// App's ProcessService names WPF types and does not load under Mono; the clean-up asks it only about
        /// deregistered Betriebe, which these tests do not store.
        /// </summary>
        [Export(typeof(IProcessService))]
        private class ProcessServiceWithoutWpf : IProcessService
        {
            /// <summary>
            /// Each member throws NotSupportedException, so any call into this stub during a test
            /// ends with an exception rather than an invented answer.
            /// </summary>
            public void ProcessTaetigkeiten() => throw new NotSupportedException();
            public void ProcessSettings() => throw new NotSupportedException();
            public void UpdateStatistics() => throw new NotSupportedException();
            public void UpdateAppTitleAndCustomerLayout(bool licenseChanged = true, string info = null) => throw new NotSupportedException();
            public int CountOpenTaetigkeiten(Betrieb betrieb = null) => throw new NotSupportedException();
            public int CountUnfinishedTaetigkeiten() => throw new NotSupportedException();
        }
    }
}
