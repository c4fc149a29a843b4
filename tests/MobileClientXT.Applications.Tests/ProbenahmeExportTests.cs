/*
 * Tests the sample (Probenahme) file exports of the LM and FM Fachbereiche against a copy of that
 * Fachbereich's migrated database. A test stores samples under one Betrieb, takes the matching job
 * from GetActiveSyncJobs, and runs it through RunAndReadBack. RunAndReadBack finds the single
 * written file by its prefix, checks its import instruction and deserializes it. AssertSample then
 * compares id, Betrieb, number and start time with the stored sample. Another test checks that FM
 * sample and Kontrolle fields survive storing and reloading. The last test runs a job after a
 * second fixture has switched the current Fachbereich to FM.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Export;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// The Probenahme file exports as the program runs them: a stored sample ready for sending is written by its
    /// job, one file per sample, through ExportProcessorProbenahme, and set TRANSMITTED.
    /// </summary>
    public class ProbenahmeExportTests
    {
        /// <summary>
        /// The export tests license only this bundle. The FM read-back test runs no job and leaves
        /// it out.
        /// </summary>
        private static readonly LicensedProcessBundle[] Sampling = { LicensedProcessBundle.ProzessSampling };

        [Fact]
        public void Lm_Hygiene_and_Nrkp_samples_are_written_to_their_files()
        {
            // This fixture works on the LM profile's database and sets FbGlobal.Current to LM,
            // which GetActiveSyncJobs filters by.
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            {
                // The LM settings are the only Fachbereich settings in the licence. They carry the
                // sampling bundle and form names for Hygiene and NRKP samples, which are used as
                // they stand.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = Sampling, HygProbenahmeForm = "hygftNI", NrkpProbenahmeForm = "nrkp" });
                // StoreBetrieb stores a CLOSED Betrieb with ExternalId B-17, and AssertSample
                // expects that id as establishmentID.
                var betrieb = services.StoreBetrieb();
                // Each sample has its own number and start time, so a file that carried the wrong
                // sample would fail AssertSample.
                var lm = new LmProbenahme { Betrieb = betrieb, Nummer = "LM-2024-7", StartTime = new DateTime(2024, 5, 6, 9, 30, 0) };
                var hyg = new HygProbenahme { Betrieb = betrieb, Nummer = "HYG-2024-8", StartTime = new DateTime(2024, 5, 7, 10, 0, 0) };
                var nrkp = new NrkpProbenahme { Betrieb = betrieb, Nummer = "NRKP-2024-9", StartTime = new DateTime(2024, 5, 8, 11, 0, 0) };
                services.Get<ILmProbenahmeRepository>().Store(lm);
                services.Get<IHygProbenahmeRepository>().Store(hyg);
                services.Get<INrkpProbenahmeRepository>().Store(nrkp);
                var userSettings = NewUserSettings(services);
                // The three jobs write into one export folder, so RunAndReadBack tells their files
                // apart by prefix.
                var jobs = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings);

                // One sample of each kind is stored, so each request must hold exactly one
                // instance, and Single fails on none or several.
                var lmRequest = RunAndReadBack(jobs.OfType<SyncJobExportProbenahmeFile>().Single(), userSettings.SyncSettings.ExportDirectory, "LM-PROBENAHME", "LmProbenahme").probenahmeLmInstance.Single();
                var hygRequest = RunAndReadBack(jobs.OfType<SyncJobExportHygieneProbenahmeFile>().Single(), userSettings.SyncSettings.ExportDirectory, "HYG-PROBENAHME", "HygProbenahme").probenahmeHygInstance.Single();
                var nrkpRequest = RunAndReadBack(jobs.OfType<SyncJobExportNrkpProbenahmeFile>().Single(), userSettings.SyncSettings.ExportDirectory, "NRKP-PROBENAHME", "NrkpProbenahme").probenahmeNrkpInstance.Single();

                AssertSample(lm, lmRequest.meta, lmRequest.data.probendaten, lmRequest.data);
                AssertSample(hyg, hygRequest.meta, hygRequest.data.probendaten, hygRequest.data);
                AssertSample(nrkp, nrkpRequest.meta, nrkpRequest.data.probendaten, nrkpRequest.data);
                // The state is read back from the repository, so it shows what the export stored,
                // not just the object in memory.
                Assert.Equal(MutableState.TRANSMITTED, services.Get<ILmProbenahmeRepository>().FindById(lm.Id).State);
            }
        }

        [Fact]
        public void Fm_sample_is_written_to_its_file()
        {
            // This fixture uses the FM profile's database and sets FbGlobal.Current to FM.
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.FM))
            {
                services.BeginBehindLicenceCheck(new FmFachbereichSettings { LicensedProcessBundles = Sampling });
                var fm = new FmProbenahme { Betrieb = services.StoreBetrieb(), Nummer = "FM-2024-3", StartTime = new DateTime(2024, 6, 1, 8, 15, 0) };
                services.Get<IFmProbenahmeRepository>().Store(fm);
                var userSettings = NewUserSettings(services);
                // Under FM, SyncJobExportProbenahmeFile writes the file with the FM-PROBENAHME
                // prefix and the FmProbenahme import identifier.
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportProbenahmeFile>().Single();

                var fmRequest = RunAndReadBack(job, userSettings.SyncSettings.ExportDirectory, "FM-PROBENAHME", "FmProbenahme").probenahmeFmInstance.Single();

                AssertSample(fm, fmRequest.meta, fmRequest.data.probendaten, fmRequest.data);
            }
        }

        [Fact]
        public void Fm_Probenahme_and_Kontrolle_read_back_what_was_stored()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.FM))
            {
                // No process bundle is licensed because this test runs no job.
                services.BeginBehindLicenceCheck(new FmFachbereichSettings());
                var catalogs = services.Get<ICatalogEntryRepository>();
                // Catalog entries are stored before the sample, so the sample refers to rows that
                // already exist. Each entry has its own ExternalId.
                var sack = new GebindeCatalogEntry { Name = "Sack", Code = "SA", ExternalId = 9801 };
                var eimer = new GebindeCatalogEntry { Name = "Eimer", Code = "EI", ExternalId = 9802 };
                var kilogramm = new EinheitenCatalogEntry { Name = "Kilogramm", Code = "kg", ExternalId = 9803 };
                var vorgang = new VorgangCatalogEntry { Name = "Planprobe", Code = "PP", ExternalId = 9804 };
                catalogs.Store(sack);
                catalogs.Store(eimer);
                catalogs.Store(kilogramm);
                catalogs.Store(vorgang);
                // Sample and found quantities share the Sack entry while the delivered quantity
                // uses Eimer, so each quantity's container reference must be read back from its
                // own field.
                var fm = new FmProbenahme
                {
                    Betrieb = services.StoreBetrieb(), Nummer = "FM-2024-5", StartTime = new DateTime(2024, 6, 3, 9, 0, 0), Vorgang = vorgang,
                    FuttermittelBezeichnung = "Milchleistungsfutter", TierartBezeichnung = "Rind", OekoFuttermittel = true,
                    ProbenKennzeichnungsPruefung = ProbenKennzeichnungsPruefung.pkpVerstoss, ProbenKennzeichnungsPruefungText = "Zusatzstoff nicht angegeben",
                    ProbenMengeAnzahl = 2, ProbenMengeGebinde = sack, ProbenMenge = 1.5, ProbenMengeEinheit = kilogramm, IsProbenMengeCa = true, ProbenMengeGesamt = "3 kg",
                    VorgefundeneMengeAnzahl = 40, VorgefundeneMengeGebinde = sack, VorgefundeneMenge = 25, VorgefundeneMengeEinheit = kilogramm, IsVorgefundeneMengeCa = true, VorgefundeneMengeGesamt = "1000 kg",
                    GelieferteMengeAnzahl = 10, GelieferteMengeGebinde = eimer, GelieferteMenge = 12.5, GelieferteMengeEinheit = kilogramm, IsGelieferteMengeCa = true, GelieferteMengeGesamt = "125 kg"
                };
                services.Get<IFmProbenahmeRepository>().Store(fm);

                // The sample is read back by the Id it was given when stored.
                var probenahme = services.Get<IFmProbenahmeRepository>().FindById(fm.Id);

                Assert.Equal("Milchleistungsfutter", probenahme.FuttermittelBezeichnung);
                Assert.Equal("Rind", probenahme.TierartBezeichnung);
                Assert.True(probenahme.OekoFuttermittel);
                Assert.Equal(ProbenKennzeichnungsPruefung.pkpVerstoss, probenahme.ProbenKennzeichnungsPruefung);
                Assert.Equal("Zusatzstoff nicht angegeben", probenahme.ProbenKennzeichnungsPruefungText);
                Assert.Equal(2, probenahme.ProbenMengeAnzahl);
                // The null-conditional turns a lost reference into a failed Equal against null
                // instead of a NullReferenceException.
                Assert.Equal("Sack", probenahme.ProbenMengeGebinde?.Name);
                Assert.Equal(1.5, probenahme.ProbenMenge);
                Assert.Equal("Kilogramm", probenahme.ProbenMengeEinheit?.Name);
                Assert.True(probenahme.IsProbenMengeCa);
                Assert.Equal("3 kg", probenahme.ProbenMengeGesamt);
                Assert.Equal("Sack", probenahme.VorgefundeneMengeGebinde?.Name);
                Assert.Equal("1000 kg", probenahme.VorgefundeneMengeGesamt);
                Assert.Equal("Eimer", probenahme.GelieferteMengeGebinde?.Name);
                Assert.Equal(12.5, probenahme.GelieferteMenge);
                Assert.Equal("PP", probenahme.Vorgang?.Code);

                // The labelling-check area keeps its flag, by which the FM Kontrolle finds its positions.
                var kontrolle = new FmKontrolle { Betrieb = fm.Betrieb, StartTime = fm.StartTime, Account = new Account() };
                kontrolle.KontrollBereiche.Add(new FmKontrollBereich { IsKennzeichnungsKontrollWrapper = true, IsKontrolliert = true });
                services.Get<IFmKontrolleRepository>().Store(kontrolle);
                // The areas come back typed as their base type, hence the cast. Single also checks
                // that exactly one area was stored.
                Assert.True(((FmKontrollBereich)services.Get<IFmKontrolleRepository>().FindById(kontrolle.Id).KontrollBereiche.Single()).IsKennzeichnungsKontrollWrapper);
            }
        }

        [Fact]
        public void Hygiene_export_gives_its_fault_result_when_LM_is_no_longer_active()
        {
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM))
            {
                // The job is created while LM is current and licensed, so CanRunSyncJob keeps it.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = Sampling, HygProbenahmeForm = "hygftNI" });
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(NewUserSettings(services)).OfType<SyncJobExportHygieneProbenahmeFile>().Single();

                // The second fixture sets the static FbGlobal.Current to FM and switches to its
                // own database, while the job built under LM stays in use.
                using (new ServicesFixture(true, FbGlobal.MobilFachbereich.FM))
                {
                    var result = job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now);

                    // The job returns a fatal result instead of throwing, and its fault message is
                    // compared verbatim.
                    Assert.IsType<FatalErrorSyncJobResult>(result);
                    Assert.Equal("Service not Available (20151030135629)", result.CustomFaultMessage);
                }
            }
        }

        private static UserSettings NewUserSettings(ServicesFixture services)
        {
            // Only the export directory is set, created under the fixture's folder so Dispose
            // removes it.
            return new UserSettings { SyncSettings = new SyncSettings { ExportDirectory = Directory.CreateDirectory(Path.Combine(services.Folder, "export")).FullName } };
        }

        /// <summary>Runs the job, then reads back the one file it wrote, which must start with the import instruction.</summary>
        private static EntityContainerProbenahme RunAndReadBack(AbstractFileExportSyncJob job, string exportDirectory, string prefix, string importIdentifier)
        {
            // The cast throws if the job returns another result type.
            var result = (FileSyncJobResult)job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now);

            Assert.True(result.IsSuccessful);
            // The prefix pattern matches only this kind's file, for example LM-PROBENAHME-*.xml
            // and no HYG-PROBENAHME file. Single requires exactly one file, one file per sample.
            var file = Directory.GetFiles(exportDirectory, prefix + "-*.xml").Single();
            // The processing instruction is checked in the raw text because deserializing the file
            // would skip it.
            Assert.Contains("<?unifiedImportRequest context=\"MOBIL\" importIdentifier=\"" + importIdentifier + "\"", File.ReadAllText(file));
            // The caller picks the instance list for its kind from the returned container.
            return AdvancedSerializationService<EntityContainerProbenahme>.LoadFromFile(file);
        }

        private static void AssertSample(ProbenahmeBase sample, taetigkeitMetaType meta, probendatenBaseType probendaten, probenahmeBaseType data)
        {
            // The instance id is the stored sample's Id, the establishment id is its Betrieb's
            // ExternalId, and the date must match the start time including the time of day.
            Assert.Equal(sample.Id, meta.instanceID);
            Assert.Equal(sample.Betrieb.ExternalId, meta.establishmentID);
            Assert.Equal(sample.Nummer, probendaten.probenummer.Item);
            Assert.Equal(sample.StartTime, data.probenahme.datum);
        }
    }
}
