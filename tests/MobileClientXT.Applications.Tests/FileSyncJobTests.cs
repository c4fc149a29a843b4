/*
 * Runs each file sync job end to end. Import tests copy prepared files from FileSyncData beside
 * the test assembly into a fresh import folder, run the job, then check the repositories and the
 * archive. Export tests store records, point settings at a fresh export folder, run the job and
 * read the written file back. ImportFrom and ExportTo build the UserSettings a job list is drawn
 * from, and Run starts a job with a progress-reporting worker. AssertArchived checks that files
 * moved out of the import folder into its archive, and Exported finds and deserializes the single
 * file written for one record. The licence test restores the static user directory and external
 * time it changes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Export;
using MobileClientXT.Applications.Services.SyncJobs.Import;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Search;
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
        /// <summary>
        /// Resolved next to the built test assembly, so the prepared files are read from the output
        /// folder and not from the source tree.
        /// </summary>
        private static readonly string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(FileSyncJobTests).Assembly.Location), "FileSyncData");

        /// <summary>
        /// Creates the import folder under the fixture's folder and copies each named file into it
        /// under the same name. File.Copy does not overwrite, so a name given twice throws. The
        /// returned settings hold only the import folder, with every other setting at its default.
        /// </summary>
        private static UserSettings ImportFrom(ServicesFixture services, params string[] files)
        {
            var importDirectory = Directory.CreateDirectory(Path.Combine(services.Folder, "import")).FullName;
            foreach (var file in files)
            {
                File.Copy(Path.Combine(DataFolder, file), Path.Combine(importDirectory, file));
            }
            return new UserSettings { SyncSettings = new SyncSettings { ImportDirectory = importDirectory } };
        }

        /// <summary>
        /// Each job runs with the current time and a worker that accepts progress reports; the
        /// caller checks the result.
        /// </summary>
        private static SyncJobResult Run(AbstractSyncJob job)
        {
            return job.DoSyncJob(new BackgroundWorker { WorkerReportsProgress = true }, DateTime.Now);
        }

        /// <summary>
        /// Checks both sides of archiving. The archive folder CommonUtils derives from the import
        /// folder must hold exactly the given files, compared as sorted names so order does not
        /// matter. None of the given files may remain in the import folder. Any extra archived file
        /// fails the first check.
        /// </summary>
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

                // The Risikoklassen file is the older one; the worklist still puts the Beurteilungsarten it refers to first.
                var optimizer = new ImportOrderOptimizerCatalog { CatalogWorklist = new LmFachbereichSettings().GetDefaultCatalogServerExportDefintions() };
                // Item1 of each entry is a full path; only the file names are compared, in the
                // optimizer's order.
                Assert.Equal(new[] { "katalog-risikobeurteilungsarten.xml", "katalog-risikoklassen.xml" },
                    optimizer.OptimizeFileImportOrder(userSettings.SyncSettings.ImportDirectory).Select(f => Path.GetFileName(f.Item1)));

                // Taken from the active job list built for these settings.
                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportCatalogsFile>().Single();
                Assert.True(Run(job).IsSuccessful);

                var catalogs = services.Get<ICatalogEntryRepository>();
                // The sorted keys of the external-id map must be exactly 902 and 904.
                Assert.Equal(new[] { "902", "904" }, catalogs.ListAllExternalIds<RisikoBeurteilungsartenCatalogEntry>().Keys.OrderBy(k => k));
                // 903 is looked up as a number, not as a string as above.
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

                // 5 is the external id the definition is looked up by.
                var definition = services.Get<IChecklistDefinitionRepository>().FindByExternalId(5);
                Assert.Equal("Kuehlraum", definition.Name);
                // Entries are sorted by Pos before comparing, so the check does not depend on the
                // order the repository returns them in.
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
                // The flag is static, so the value set here stays in place for later tests in the
                // same process.
                TextBlockService.IsTextBlockEnabled = services.Get<IConfigurationService>().GetLicenseInfo().TextbausteineShowEnabled;
                var userSettings = ImportFrom(services, "textbausteine.xml", "textbausteine-abgebrochen.xml");
                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportTextbausteineFile>().Single();

                var result = Run(job);

                // One unreadable file makes the whole run unsuccessful, yet TB-1 and TB-2 are
                // stored and TB-3 is not.
                Assert.False(result.IsSuccessful);
                var repository = services.Get<ITextBausteinRepository>();
                Assert.Equal("Guten Tag", repository.FindByExternalId("TB-1").Content);
                Assert.Equal("Mit freundlichen Gruessen", repository.FindByExternalId("TB-2").Content);
                Assert.Null(repository.FindByExternalId("TB-3"));
                // Only the readable file is archived; the unreadable one stays in the import
                // folder.
                AssertArchived(userSettings, "textbausteine.xml");
                Assert.True(File.Exists(Path.Combine(userSettings.SyncSettings.ImportDirectory, "textbausteine-abgebrochen.xml")));
            }
        }

        [Fact]
        public void Probenplan_files_are_each_imported_by_the_job_of_their_kind()
        {
            using (var services = new ServicesFixture(true))
            {
                // All three sampling-plan bundles are licensed, so each Probenplan job can be
                // drawn from the active list.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSamplingPlan, LicensedProcessBundle.ProzessHygSamplingplan, LicensedProcessBundle.ProzessNrkpSamplingPlan } });
                // Stored before the import, so the LM position's Gebinde can come back as this
                // entry, as asserted below.
                services.Get<ICatalogEntryRepository>().Store(new GebindeCatalogEntry { Name = "Beutel", Code = "BTL", ExternalId = 41 });
                var userSettings = ImportFrom(services, "probenplan-lm.xml", "probenplan-hyg.xml", "probenplan-nrkp.xml");
                var jobs = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings);

                Assert.True(Run(jobs.OfType<SyncJobImportProbenplanFile>().Single()).IsSuccessful);
                // Right after the LM job the archive holds only the LM file; the other plan files
                // are left for their own jobs.
                AssertArchived(userSettings, "probenplan-lm.xml");
                Assert.True(Run(jobs.OfType<SyncJobImportProbenplanHygFile>().Single()).IsSuccessful);
                Assert.True(Run(jobs.OfType<SyncJobImportProbenplanNrkpFile>().Single()).IsSuccessful);

                var lmPositions = services.Get<ILmProbenplanPositionRepository>();
                var lm = lmPositions.FindByExternalId("PP-LM-1", false);
                Assert.Equal("Hackfleisch", lm.Bezeichnung);
                // Project name and sample size are stored, the Gebinde comes back as its whole catalog entry.
                Assert.Equal("Hackfleisch 2024", lm.ProjektBezeichnung);
                Assert.Equal(4, lm.ProbenumfangAnzahl);
                Assert.Equal("Beutel", lm.ProbenumfangGebinde.Name);
                // The period is stored, so the period search of the list finds the position only inside it.
                Assert.Equal(new DateTime(2024, 6, 30), lm.EntnahmeZeitraumBis);
                // 15 June lies inside the period ending 30 June, while 1 July lies past it: one
                // hit, then none.
                Assert.Single(lmPositions.ListAllOpen(new SearchRequest(), beginDate: new DateTime(2024, 6, 15)));
                Assert.Empty(lmPositions.ListAllOpen(new SearchRequest(), beginDate: new DateTime(2024, 7, 1)));
                Assert.Equal("Tupferproben", services.Get<IHygProbenplanPositionRepository>().FindByExternalId("PP-HYG-1", false).Bezeichnung);
                Assert.Equal("Rueckstaende", services.Get<INrkpProbenplanPositionRepository>().FindByExternalId("PP-NRKP-1", false).Bezeichnung);
                AssertArchived(userSettings, "probenplan-lm.xml", "probenplan-hyg.xml", "probenplan-nrkp.xml");

                // A later run that finds no plan file keeps the stored positions.
                Assert.True(Run(jobs.OfType<SyncJobImportProbenplanFile>().Single()).IsSuccessful);
                Assert.NotNull(lmPositions.FindByExternalId("PP-LM-1", false));
            }
            // A second fixture, for FM, with an FM plan file and an LM plan file side by side in
            // its import folder.
            using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.FM))
            {
                services.BeginBehindLicenceCheck(new FmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessSamplingPlan } });
                var userSettings = ImportFrom(services, "probenplan-fm.xml", "probenplan-lm.xml");
                var job = services.GetActiveSyncJobs<AbstractFileImportSyncJob>(userSettings).OfType<SyncJobImportProbenplanFmFile>().Single();

                Assert.True(Run(job).IsSuccessful);

                var fm = services.Get<IFmProbenplanPositionRepository>().FindByExternalId("PP-FM-1", false);
                Assert.Equal("Mischfutter", fm.Bezeichnung);
                Assert.Equal(new DateTime(2024, 7, 1), fm.AnlieferZeitraumVon);
                // Only the FM file is archived, so the FM job leaves the LM plan file alone.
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
            // The static user directory is saved here and put back in finally, since the test
            // points it at the fixture folder.
            var userDirectory = CommonUtils.CommandLine_UserDirectory;
            using (var services = new ServicesFixture(true))
            {
                try
                {
                    // Points the user directory at the fixture, so the user-license.xml written
                    // below is the licence file the job finds and deletes.
                    CommonUtils.CommandLine_UserDirectory = services.Folder;
                    var storedLicence = Path.Combine(services.Folder, "user-license.xml");
                    File.WriteAllText(storedLicence, "<LicenseSettings />");
                    var userSettings = ImportFrom(services, "allgemeine-einstellungen.xml");
                    var configuration = services.Get<IConfigurationService>();
                    // Built directly because CanRunSyncJob is false, so this job is not drawn from
                    // the active list.
                    var job = new SyncJobImportGeneralSettingsFile(services.Container, userSettings.SyncSettings, userSettings, null);
                    Assert.False(job.CanRunSyncJob(configuration, FbGlobal.Current));

                    // The run counts as successful even though it removes the licence.
                    Assert.True(Run(job).IsSuccessful);

                    Assert.False(File.Exists(storedLicence));
                    // With the file gone, loading the licence gives licInvalidFormat and the
                    // program counts as unlicensed.
                    Assert.Equal(LicenseValidationResult.licInvalidFormat, configuration.LoadAndValidateLicense());
                    Assert.True(configuration.IsProgramUnlicensed());
                    Assert.False(configuration.GetUserSettings().IsAutoGenerateAttachmentDocumentChanged);
                    // GetDate returns the server time taken from the settings file; finally clears
                    // it with SetExternalTime(null).
                    Assert.Equal(new DateTime(2024, 5, 2), CommonUtils.GetDate());
                    AssertArchived(userSettings, "allgemeine-einstellungen.xml");
                }
                finally
                {
                    // Restored even when an assertion fails, so later tests see the original
                    // directory and no external time.
                    CommonUtils.CommandLine_UserDirectory = userDirectory;
                    CommonUtils.SetExternalTime(null);
                }
            }
        }

        #endregion

        #region Exports

        /// <summary>
        /// Fresh settings holding only a newly created export folder under the fixture.
        /// </summary>
        private static UserSettings ExportTo(ServicesFixture services)
        {
            return new UserSettings { SyncSettings = new SyncSettings { ExportDirectory = Directory.CreateDirectory(Path.Combine(services.Folder, "export")).FullName } };
        }

        /// <summary>The one file written for the record, read back through its container.</summary>
        private static TContainer Exported<TContainer>(UserSettings userSettings, string prefix, string id)
        {
            // The pattern prefix-id-*.xml must match exactly one file, for example
            // BETRIEBS-BESUCH-<id>-<rest>.xml; Single fails on none or several.
            var file = Directory.GetFiles(userSettings.SyncSettings.ExportDirectory, prefix + "-" + id + "-*.xml").Single();
            // Every export file must carry the unifiedImportRequest processing instruction with
            // context MOBIL.
            Assert.Contains("<?unifiedImportRequest context=\"MOBIL\" importIdentifier=", File.ReadAllText(file));
            // Deserialized into the container type the caller names.
            return AdvancedSerializationService<TContainer>.LoadFromFile(file);
        }

        [Fact]
        public void Betriebsbesuch_is_exported_to_a_file_and_set_transmitted()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var besuch = new BetriebsBesuch { Name = "Besuch Lindenhof", Betrieb = services.StoreBetrieb(), Account = new Account(), StartTime = new DateTime(2024, 5, 2, 9, 0, 0) };
                var repository = services.Get<IBetriebsBesuchRepository>();
                repository.Store(besuch);
                var userSettings = ExportTo(services);
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportBetriebsBesuchFile>().Single();

                Assert.True(Run(job).IsSuccessful);

                var exported = Exported<EntityContainerBetriebsBesuch>(userSettings, "BETRIEBS-BESUCH", besuch.Id).betriebsbesuchInstance;
                // B-17 is the establishment id these tests expect for the Betrieb that
                // StoreBetrieb stores.
                Assert.Equal("B-17", exported.meta.establishmentID);
                Assert.Equal("Besuch Lindenhof", exported.meta.caption);
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(besuch.Id).State);
            }
        }

        [Fact]
        public void Weitere_Taetigkeit_is_exported_to_a_file_and_set_transmitted()
        {
            using (var services = new ServicesFixture(true))
            {
                // ProzessOtherActivity is licensed so the Weitere Taetigkeit job is among the
                // active ones.
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessOtherActivity } });
                var art = new WeitereTaetigkeitsArtenCatalogEntry { Name = "Beratung", Code = "BER", ExternalId = 311 };
                services.Get<ICatalogEntryRepository>().Store(art);
                var taetigkeit = new WeitereTaetigkeit { Betrieb = services.StoreBetrieb(), WeitereTaetigkeitArt = art, StartTime = new DateTime(2024, 5, 2, 9, 0, 0), Aktenzeichen = "AZ-9" };
                var repository = services.Get<IWeitereTaetigkeitRepository>();
                repository.Store(taetigkeit);
                var userSettings = ExportTo(services);
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportWeitereTaetigkeitFile>().Single();

                Assert.True(Run(job).IsSuccessful);

                var exported = Exported<EntityContainerWeitereTaetigkeit>(userSettings, "WEITERE_TAETIGKEIT", taetigkeit.Id).weitereTaetigkeitInstance;
                Assert.Equal("AZ-9", exported.data.aktenzeichen);
                // sid carries the catalog entry's ExternalId, 311.
                Assert.Equal(311, exported.data.taetigkeitsArt.sid);
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(taetigkeit.Id, null).State);
            }
        }

        /// <summary>The program never offers this job (CanRunSyncJob is false); run as it is written, it exports the file with its owner's Betrieb.</summary>
        [Fact]
        public void Attached_file_is_exported_to_a_file_and_set_transmitted()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                var kontrolle = new LmKontrolle { Betrieb = services.StoreBetrieb(), StartTime = new DateTime(2024, 5, 2, 9, 0, 0), State = MutableState.CLOSED };
                services.Get<ILmKontrolleRepository>().Store(kontrolle);
                var file = new AttachedFile { FileName = "lageplan.txt", FileType = AttachedFileType.afGeneric, Remark = "Lageplan" };
                var repository = services.Get<IAttachedFileRepository>();
                repository.Store(file, kontrolle.Id);
                // The content is stored separately from the record, after the record has an Id.
                repository.StoreContentOfAttachedFile(new byte[] { 1, 2, 3 }, file);
                var userSettings = ExportTo(services);
                // Built directly because the program does not offer it, as the assertion below
                // confirms.
                var job = new SyncJobExportAttachedFileToFile(services.Container, userSettings.SyncSettings, userSettings, null);
                Assert.False(job.CanRunSyncJob(services.Get<IConfigurationService>(), FbGlobal.Current));

                Assert.True(Run(job).IsSuccessful);

                var exported = Exported<EntityContainerDateiUpload>(userSettings, "ATTACHED-FILE", file.Id).dateiUploadInstance;
                // The file was stored under the Kontrolle's Id, which comes back as taetigkeitId.
                Assert.Equal(kontrolle.Id, exported.taetigkeitId);
                Assert.Equal("B-17", exported.establishmentID);
                Assert.Equal("lageplan.txt", exported.document.filename);
                // The extension of lageplan.txt, without its dot.
                Assert.Equal("txt", exported.document.dateiEndung);
                Assert.NotEmpty(exported.document.content);
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(file.Id).State);
            }
        }

        [Fact]
        public void Kontrolle_of_each_Fachbereich_is_exported_and_set_transmitted_with_its_Massnahmen_and_report()
        {
            // The same check runs for LM, FM and TAM, each in its own fixture with ProzessControl
            // licensed.
            var control = new[] { LicensedProcessBundle.ProzessControl };
            ExportKontrolle(FbGlobal.MobilFachbereich.LM, new LmFachbereichSettings { LicensedProcessBundles = control }, new LmKontrolle(), s => s.Get<ILmKontrolleRepository>(), "LM-KONTROLLE", c => c.kontrolleInstance.meta);
            // The FM container keeps its data under kontrolleFmInstance; LM and TAM use
            // kontrolleInstance.
            ExportKontrolle(FbGlobal.MobilFachbereich.FM, new FmFachbereichSettings { LicensedProcessBundles = control }, new FmKontrolle(), s => s.Get<IFmKontrolleRepository>(), "FM-KONTROLLE", c => c.kontrolleFmInstance.meta);
            ExportKontrolle(FbGlobal.MobilFachbereich.TAM, new TamFachbereichSettings { LicensedProcessBundles = control }, new TamKontrolle(), s => s.Get<ITamKontrolleRepository>(), "TAM-KONTROLLE", c => c.kontrolleInstance.meta);
        }

        /// <summary>
        /// Generic over the Kontrolle type. repositoryOf picks the matching repository from the
        /// fixture, and metaOf picks the meta part of the container, whose field differs by
        /// Fachbereich. The kontrolle passed in is filled and stored here.
        /// </summary>
        private static void ExportKontrolle<TKontrolle>(FbGlobal.MobilFachbereich fachbereich, FachbereichSettings settings, TKontrolle kontrolle,
            Func<ServicesFixture, IBasicTaetigkeitRepository<TKontrolle>> repositoryOf, string prefix, Func<EntityContainerKontrolle, taetigkeitMetaType> metaOf) where TKontrolle : KontrolleBase
        {
            using (var services = new ServicesFixture(true, fachbereich))
            {
                services.BeginBehindLicenceCheck(settings);
                kontrolle.Betrieb = services.StoreBetrieb();
                kontrolle.StartTime = new DateTime(2024, 5, 2, 9, 0, 0);
                kontrolle.KontrollArt = new KontrollartenCatalogEntry { Name = "Planmaessig", Code = "P", ExternalId = 21 };
                // The KontrollArt is stored in the catalog as well as set on the Kontrolle.
                services.Get<ICatalogEntryRepository>().Store(kontrolle.KontrollArt);
                // The Massnahme points at both the Kontrolle and its Betrieb, and it takes the
                // Kontrolle's start time as its date.
                kontrolle.Massnahmen.Add(new Massnahme { Betrieb = kontrolle.Betrieb, Taetigkeit = kontrolle, Bezeichnung = "Reinigung anordnen", Datum = kontrolle.StartTime });
                // The Kontrollbericht as StoreReports attaches it: the rendered PDF, which goes out as it is.
                var report = new AttachedDocument { Name = "Kontrollbericht", Class = AttachedDocumentClass.adcKontrollBericht };
                // Only the resulting file name is checked below, not the bytes.
                report.AddDocumentInstance(Encoding.ASCII.GetBytes("%PDF-1.4 Kontrollbericht"), AttachedDocumentFormat.adfPDF);
                kontrolle.AttachedDocuments.Add(report);
                var repository = repositoryOf(services);
                repository.Store(kontrolle);
                var userSettings = ExportTo(services);
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportKontrolleFile>().Single();

                Assert.True(Run(job).IsSuccessful);

                var meta = metaOf(Exported<EntityContainerKontrolle>(userSettings, prefix, kontrolle.Id));
                Assert.Equal("B-17", meta.establishmentID);
                // Name Kontrollbericht with format PDF gives the file name Kontrollbericht.pdf.
                Assert.Equal("Kontrollbericht.pdf", meta.document.Single().filename);
                var stored = repository.FindById(kontrolle.Id);
                Assert.Equal(MutableState.TRANSMITTED, stored.State);
                // The Massnahme is set TRANSMITTED along with its Kontrolle.
                Assert.Equal(MutableState.TRANSMITTED, stored.Massnahmen.Single().State);
            }
        }

        [Fact]
        public void Risk_assessment_result_is_exported_to_a_file_and_set_transmitted()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings { LicensedProcessBundles = new[] { LicensedProcessBundle.ProzessRiskAssessment } });
                var betrieb = services.StoreBetrieb();
                var kontrolle = new LmKontrolle { Betrieb = betrieb, StartTime = new DateTime(2024, 5, 2, 9, 0, 0), State = MutableState.CLOSED };
                services.Get<ILmKontrolleRepository>().Store(kontrolle);
                var catalogs = services.Get<ICatalogEntryRepository>();
                var checkList = new CheckListCatalogEntry { Name = "Risiko", Code = "R1", ExternalId = 901 };
                catalogs.Store(checkList);
                var art = new RisikoBeurteilungsartenCatalogEntry { Name = "Lebensmittel", Code = "LM", ExternalId = 902, CheckListCatalogEntry = checkList };
                catalogs.Store(art);
                var klasse = new RisikoKlassenCatalogEntry { Name = "Klasse 3", Code = "3", ExternalId = 903, RangeEnd = 150, RisikoBeurteilungsartenCatalogEntry = art };
                catalogs.Store(klasse);
                var betriebsart = new Betriebsart { Betrieb = betrieb, Name = "Metzgerei" };
                services.Get<IBetriebsartRepository>().Store(betriebsart);
                // The class entry is set both as the Risikoklasse and as CalcMethod2CatalogEntry.
                var result = new RiskAssessmentResult { Betrieb = betrieb, Kontrolle = kontrolle, Datum = new DateTime(2024, 5, 2), PointResult = 120.5,
                    RisikoBeurteilungsartenCatalogEntry = art, RisikoKlassenCatalogEntry = klasse, CalcMethod2CatalogEntry = klasse, RisikoBetriebsart = betriebsart };
                var repository = services.Get<IRiskAssessmentRepository>();
                repository.Store(result);
                var userSettings = ExportTo(services);
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportRiskAssessmentResultFile>().Single();

                Assert.True(Run(job).IsSuccessful);

                var exported = Exported<EntityContainerRiskAssessmentResult>(userSettings, "LM-RISIKOBEURTEILUNG", result.Id).risikobeurteilungInstance;
                // The Kontrolle the result came from is exported by its Id.
                Assert.Equal(kontrolle.Id, exported.data.erzeugtauskontrolleid);
                // The Beurteilungsart goes out as its ExternalId, 902.
                Assert.Equal(902, exported.data.beurteilungsart.sid);
                Assert.Equal(MutableState.TRANSMITTED, repository.FindById(result.Id, null).State);
            }
        }

        [Fact]
        public void Client_statistics_are_written_to_a_file_in_file_sync()
        {
            using (var services = new ServicesFixture(true))
            {
                services.BeginBehindLicenceCheck(new LmFachbereichSettings());
                // Composes a DisplayInformation value into the container; the file reports it as
                // ScreenType.
                AttributedModelServices.ComposeExportedValue(services.Container, "DisplayInformation", "Tablet");
                var userSettings = ExportTo(services);
                var job = services.GetActiveSyncJobs<AbstractFileExportSyncJob>(userSettings).OfType<SyncJobExportClientStatisticsFile>().Single();

                Assert.True(Run(job).IsSuccessful);

                // The statistics file carries no record id, so it is matched by its prefix alone,
                // and Single requires exactly one.
                var exported = AdvancedSerializationService<EntityContainerClientStatistics>.LoadFromFile(Directory.GetFiles(userSettings.SyncSettings.ExportDirectory, "CLIENTSTATISTICS-*.xml").Single()).clientStatisticsInstance;
                Assert.Equal("Tablet", exported.ScreenType);
                // MobilVersion must equal the ApplicationVersion value exported from the
                // container.
                Assert.Equal(services.Container.GetExportedValue<string>("ApplicationVersion"), exported.MobilVersion);
            }
        }

        #endregion
    }
}
