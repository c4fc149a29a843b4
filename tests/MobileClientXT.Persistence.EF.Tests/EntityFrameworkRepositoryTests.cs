/*
 * Exercises the Entity Framework repositories for checklists, further activities, visits, activity
 * history, attached files and documents, legal norms and catalogs against one database from
 * PersistenceFixture. Repositories are fetched by interface through db.Get, and businesses are
 * created through db.NewBetrieb. Each test builds objects, stores them and reads them back through
 * a finder; most then delete them and check that they are gone. Because the data is shared, most
 * checks pick out the test's own records by Id, by a fresh Guid owner or through a newly created
 * business, rather than counting everything.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Checklists.CellTypes;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Repositories.EntityFramework;
using Xunit;

namespace MobileClientXT.Persistence.EF.Tests
{
    /// <summary>
    /// The jobs stored through Entity Framework, run through the repositories as MEF composes them, on one
    /// migrated LM database.
    /// </summary>
    public class EntityFrameworkRepositoryTests : IClassFixture<PersistenceFixture>
    {
        /// <summary>
        /// Supplied by xUnit through IClassFixture: one instance for the whole class, so data
        /// stored by one test is still there for the others.
        /// </summary>
        private readonly PersistenceFixture db;

        public EntityFrameworkRepositoryTests(PersistenceFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Stores a checklist definition with a two-level entry tree and typed cells, then a result
        /// for one Kontrolle that points at the stored child entry. Storing again must drop a
        /// removed cell, and DeleteByKontrolle must remove every result of that Kontrolle.
        /// </summary>
        [Fact]
        public void ChecklistDefinitionAndResultOfKontrolle_StoredAndReadBackWithCells()
        {
            var definitions = db.Get<IChecklistDefinitionRepository>();
            var definition = new ChecklistDefinition { Name = "Hygiene", ExternalId = 4711 };
            definition.Columns.Add(new ChecklistColumnDefinition { Caption = "ja", Pos = 1, ChecklistDefinition = definition });
            // Both entries are added flat to definition.Entries and the hierarchy exists only
            // through ParentEntry. The test expects EntryTree to return just the root, with the
            // child under it.
            var root = new ChecklistEntryDefintion { Name = "Räume", ExternalId = 1, ChecklistDefinition = definition };
            var child = new ChecklistEntryDefintion { Name = "Boden sauber", ExternalId = 2, Pos = 1, ParentEntry = root, ChecklistDefinition = definition };
            child.Cells.Add(new CheckCellType { ColumnIndex = 1, Entry = child });
            child.Cells.Add(new StringValueCellType { ColumnIndex = 2, DefaultStringValue = "-", Entry = child });
            definition.Entries.Add(root);
            definition.Entries.Add(child);
            definitions.Store(definition);

            // The external id 4711 is this test's key for finding the definition again. Its Id
            // then loads the full definition.
            var storedDefinition = definitions.FindById(definitions.FindByExternalId(4711).Id);
            var storedRoot = Assert.Single(storedDefinition.EntryTree);
            Assert.Equal("Räume", storedRoot.Name);
            var storedChild = Assert.Single(storedRoot.Children);
            // Cells are sorted by ColumnIndex before comparing, so load order doesn't matter. The
            // concrete cell subclasses must survive the round trip.
            Assert.Equal(new[] { typeof(CheckCellType), typeof(StringValueCellType) }, storedChild.Cells.OrderBy(c => c.ColumnIndex).Select(c => c.GetType()));
            Assert.Equal("ja", Assert.Single(storedDefinition.Columns).Caption);

            var results = db.Get<IChecklistResultRepository>();
            // A fresh Guid as Kontrolle id means the listings below see only this test's result.
            var kontrolleId = Guid.NewGuid().ToString("N");
            var result = new ChecklistResult { KontrolleId = kontrolleId, ChecklistDefinition = storedDefinition };
            var resultEntry = new ChecklistResultEntry { ChecklistEntryDefintion = storedChild, Result = result };
            resultEntry.ResultCells.Add(new CheckCellResult { ColumnIndex = 1, IsChecked = true, ResultEntry = resultEntry });
            resultEntry.ResultCells.Add(new StringValueCellResult { ColumnIndex = 2, StringValue = "gereinigt", ResultEntry = resultEntry });
            result.ResultEntries.Add(resultEntry);
            results.Store(result);

            var stored = Assert.Single(results.ListByKontrolleId(kontrolleId));
            Assert.Equal("Hygiene", stored.ChecklistDefinition.Name);
            var storedEntry = Assert.Single(stored.ResultEntries);
            Assert.Equal(storedChild.Id, storedEntry.ChecklistEntryDefintion.Id);
            Assert.True(storedEntry.ResultCells.OfType<CheckCellResult>().Single().IsChecked);
            Assert.Equal("gereinigt", storedEntry.ResultCells.OfType<StringValueCellResult>().Single().StringValue);

            // Storing again with one cell less removes that cell.
            stored.ResultEntries[0].ResultCells.Remove(stored.ResultEntries[0].ResultCells.OfType<StringValueCellResult>().Single());
            results.Store(stored);
            // Re-read through the repository rather than taken from stored, so the single cell
            // left is what was actually written.
            Assert.Single(results.ListByKontrolleId(kontrolleId).Single().ResultEntries.Single().ResultCells);

            results.DeleteByKontrolle(kontrolleId);
            // After DeleteByKontrolle nothing is listed for that Kontrolle.
            Assert.Empty(results.ListByKontrolleId(kontrolleId));
        }

        [Fact]
        public void WeitereTaetigkeit_StoredListedByStateStateSetDeletedWithItsBetrieb()
        {
            var repository = db.Get<IWeitereTaetigkeitRepository>();
            var betrieb = db.NewBetrieb("Bäckerei Korn");
            var wt = new WeitereTaetigkeit { Betrieb = betrieb, Bezeichnung = "Beratung", State = MutableState.OPEN, StartTime = DateTime.Now };
            repository.Store(wt);

            // Other tests may leave open activities in the shared database, so this test picks its
            // own by Id.
            var open = repository.ListByState(MutableState.OPEN).Single(t => t.Id == wt.Id);
            Assert.Equal(betrieb.Id, open.Betrieb.Id);
            Assert.Equal("Beratung", repository.FindById(wt.Id).Bezeichnung);

            // After SetState the activity is no longer among the OPEN ones, but it is listed for
            // its business under TRANSMITTED.
            repository.SetState(wt, MutableState.TRANSMITTED);
            Assert.DoesNotContain(repository.ListByState(MutableState.OPEN), t => t.Id == wt.Id);
            Assert.Contains(repository.ListByBetriebAndState(betrieb, new[] { MutableState.TRANSMITTED }), t => t.Id == wt.Id);

            // Removes every further activity of the business. The business was created by this
            // test, so its list must end up empty.
            repository.DeleteByBetrieb(betrieb);
            Assert.Empty(repository.ListByBetrieb(betrieb));
        }

        [Fact]
        public void BetriebsBesuch_StoredWithItsTaetigkeiten_FoundByTaetigkeit()
        {
            var betrieb = db.NewBetrieb("Metzgerei Wurst");
            var wt = new WeitereTaetigkeit { Betrieb = betrieb, Bezeichnung = "Nachkontrolle", State = MutableState.OPEN, StartTime = DateTime.Now };
            db.Get<IWeitereTaetigkeitRepository>().Store(wt);
            var besuche = db.Get<IBetriebsBesuchRepository>();
            var besuch = new BetriebsBesuch { Betrieb = betrieb, Account = NewAccount(), Name = "Besuch", State = MutableState.OPEN };
            // AddOrUpdateTaetigkeit puts the activity into TaetigkeitList. The loaded entry gives
            // it back as TaetigkeitBase, which must still be the concrete WeitereTaetigkeit type.
            besuch.AddOrUpdateTaetigkeit(wt);
            besuche.Store(besuch);

            var stored = besuche.FindByTaetigkeitBase(wt);
            Assert.Equal(besuch.Id, stored.Id);
            var associated = Assert.Single(stored.TaetigkeitList);
            Assert.Equal("Nachkontrolle", Assert.IsType<WeitereTaetigkeit>(associated.TaetigkeitBase).Bezeichnung);
            // The account's personal data is stored and loaded along with the visit.
            Assert.Equal("Bauer", stored.Account.Personal.Nachname);

            // Clearing the list and storing again removes only the link: the activity no longer
            // finds the visit, but the visit is still listed for its business.
            stored.TaetigkeitList.Clear();
            besuche.Store(stored);
            Assert.Null(besuche.FindByTaetigkeitBase(wt));
            Assert.Single(besuche.ListByBetrieb(betrieb));

            besuche.Delete(stored);
            Assert.Empty(besuche.ListByBetrieb(betrieb));
        }

        [Fact]
        public void TaetigkeitHistorie_CreatedFromTaetigkeit_CopiesItsDocumentsAndFiles()
        {
            var betrieb = db.NewBetrieb("Imbiss Eck");
            var wt = new WeitereTaetigkeit { Betrieb = betrieb, Bezeichnung = "Beschwerde", State = MutableState.OPEN, StartTime = DateTime.Now };
            var document = new AttachedDocument { Name = "Bericht", Class = AttachedDocumentClass.adcWeitereTaetigkeitBericht };
            document.AddDocumentInstance(Encoding.UTF8.GetBytes("%PDF bericht"), AttachedDocumentFormat.adfPDF);
            wt.AttachedDocuments.Add(document);
            db.Get<IWeitereTaetigkeitRepository>().Store(wt);
            var files = db.Get<IAttachedFileRepository>();
            var photo = new AttachedFile { FileName = "theke.jpg", FileType = AttachedFileType.afImage };
            // A file is tied to its owner by the id given to Store. Its content goes in through a
            // second call that takes the already stored file.
            files.Store(photo, wt.Id);
            files.StoreContentOfAttachedFile(new byte[] { 1, 2, 3 }, photo);

            var historie = db.Get<ITaetigkeitHistorieRepository>();
            var entry = historie.CreateByTaetigkeitAndStore(wt, TaetigkeitType.ltWeitere, "versendet");

            var stored = historie.FindById(entry.Id);
            Assert.Equal(TaetigkeitType.ltWeitere, stored.HistorieTaetigkeitType);
            Assert.Equal(betrieb.ExternalId, stored.BetriebExternalId);
            var copiedDocument = Assert.Single(stored.AttachedDocuments);
            // A copy rather than a shared record: the Id differs while the PDF bytes are equal.
            Assert.NotEqual(document.Id, copiedDocument.Id);
            Assert.Equal("%PDF bericht", Encoding.UTF8.GetString(copiedDocument.Instances.Single().GetContent()));
            var copiedFile = Assert.Single(files.FindByOwner(entry.Id));
            Assert.Equal(new byte[] { 1, 2, 3 }, files.LoadContentOfAttachedFile(copiedFile));

            historie.Delete(stored);
            Assert.Null(historie.FindById(entry.Id));
            // Deleting the history entry also removes the files copied to it.
            Assert.Empty(files.FindByOwner(entry.Id));
        }

        [Fact]
        public void AttachedFileAndDocument_StoredWithInstancesAndContent()
        {
            // The owner is only an id string; no owning record is created.
            var ownerId = Guid.NewGuid().ToString("N");
            var documents = db.Get<IAttachedDocumentRepository>();
            var document = new AttachedDocument { Name = "Protokoll", Class = AttachedDocumentClass.adcKontrollBericht };
            document.AddDocumentInstance(new byte[] { 7, 8 }, AttachedDocumentFormat.adfPDF);
            document.AddDocumentInstance(new byte[] { 9 }, AttachedDocumentFormat.adfXPS);
            documents.Store(document, ownerId);

            var storedDocument = Assert.Single(documents.FindByOwner(ownerId));
            Assert.Equal(2, storedDocument.Instances.Count);
            // Of the two instances, the PDF one is picked by format and returns its two bytes.
            Assert.Equal(new byte[] { 7, 8 }, storedDocument.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfPDF).GetContent());
            Assert.Contains(documents.FindByClass(AttachedDocumentClass.adcKontrollBericht), d => d.Id == document.Id);
            documents.DeleteByOwner(ownerId);
            Assert.Null(documents.FindById(document.Id));

            var files = db.Get<IAttachedFileRepository>();
            var file = new AttachedFile { FileName = "plan.pdf", FileType = AttachedFileType.afGeneric };
            files.Store(file, ownerId);
            files.StoreContentOfAttachedFile(new byte[] { 1, 2, 3, 4 }, file);
            // GetContentSize counts bytes: the four stored bytes give 4.
            Assert.Equal(4, files.GetContentSize(file));
            Assert.Equal("plan.pdf", Assert.Single(files.FindByOwner(ownerId)).FileName);

            // Files marked for deletion are no longer listed for their owner.
            files.SetTemporaryState(file.Id, AttachedFileTemporaryState.afDeletion);
            Assert.Empty(files.FindByOwner(ownerId));
            // Only this call removes the marked record, after which FindById returns null.
            files.DeleteByTemporaryState(AttachedFileTemporaryState.afDeletion);
            Assert.Null(files.FindById(file.Id));
        }

        [Fact]
        public void RechtsnormTexte_FoundByTheViewersCriteria()
        {
            var normen = db.Get<IRechtsnormRepository>();
            var texte = db.Get<IRechtsnormTextRepository>();
            var norm = new Rechtsnorm { Key = "LMHV", Name = "Lebensmittelhygiene-Verordnung", ShortName = "LMHV", ExternalId = "RN1" };
            normen.Store(norm);
            // Keys are slash paths: 'LMHV/3' has the norm key 'LMHV' as parent, and 'LMHV/3/1'
            // hangs under 'LMHV/3'.
            var paragraph = new RechtsnormText { Rechtsnorm = norm, Key = "LMHV/3", ParentKey = "LMHV", Name = "§ 3", TextContent = "Lebensmittel dürfen nur so hergestellt werden" };
            var absatz = new RechtsnormText { Rechtsnorm = norm, Key = "LMHV/3/1", ParentKey = "LMHV/3", Name = "Abs. 1", TextContent = "Hygiene der Räume", IsFavorit = true };
            texte.Store(paragraph);
            texte.Store(absatz);
            var kontrollPunkt = new KontrollPunkteCatalogEntry { Name = "Reinigung mangelhaft", Code = "KP1" };
            db.Get<ICatalogEntryRepository>().Store(kontrollPunkt);
            texte.StoreRechtsnormTextVerstoss(new RechtsnormTextVerstoss { Key = "LMHV/3/1", KontrollPunkt = kontrollPunkt, RechtsnormTextId = absatz.Id });

            // FindByRechtsnorm returns only the top-level paragraph, and FindChildren returns the
            // sub-paragraph through its ParentKey.
            Assert.Equal("§ 3", Assert.Single(texte.FindByRechtsnorm(norm)).Name);
            Assert.Equal("Abs. 1", Assert.Single(texte.FindChildren(paragraph)).Name);
            // The words differ in case and order from the paragraph text, yet the paragraph is
            // found, and only it.
            Assert.Equal(new[] { paragraph.Id }, texte.FindBySearchCriteria(new RechtsnormTextSearchCriteria { SearchText = "HERGESTELLT lebensmittel" }).Select(t => t.Id));
            // 'x' appears in neither text, yet with SearchFavoriten the favourite sub-paragraph is
            // returned.
            Assert.Equal(new[] { absatz.Id }, texte.FindBySearchCriteria(new RechtsnormTextSearchCriteria { SearchText = "x", SearchFavoriten = true }).Select(t => t.Id));
            // 'reinigung' occurs only in the control point's name, so with SearchVerstoesse the
            // text is reached through its violation.
            Assert.Equal(new[] { absatz.Id }, texte.FindBySearchCriteria(new RechtsnormTextSearchCriteria { SearchText = "reinigung", SearchVerstoesse = true }).Select(t => t.Id));
            Assert.Equal(new[] { absatz.Id }, texte.FindBySearchCriteria(new RechtsnormTextSearchCriteria { KontrollPunktCatalogId = kontrollPunkt.Id }).Select(t => t.Id));
            // With true, the violation on 'LMHV/3/1' below 'LMHV/3' is found. With false nothing
            // is returned, since no violation has the key 'LMHV/3' itself.
            Assert.Single(texte.FindRechtsnormTextVerstossByKey("LMHV/3", true));
            Assert.Empty(texte.FindRechtsnormTextVerstossByKey("LMHV/3", false));
        }

        [Fact]
        public void EntityFrameworkCatalog_StoredAndListedThroughTheCatalogRepository()
        {
            var catalogs = db.Get<ICatalogEntryRepository>();
            var art = new DokumentArtCatalogEntry { Name = "Gutachten", Code = "GA", ExternalId = 991, Position = 2 };
            catalogs.Store(art);

            Assert.Equal("Gutachten", catalogs.FindByExternalId<DokumentArtCatalogEntry>(991).Name);
            Assert.Contains(catalogs.ListAll<DokumentArtCatalogEntry>(useCache: false), e => e.Id == art.Id);
            // The migrations seed one Entnahmeplatz ("Gesamte Betriebsstätte"); it must load.
            Assert.Contains(catalogs.ListAll<EntnahmeplatzCatalogEntry>(useCache: false), e => e.Id == "2DC807CD48E7457E87B98A680C85922F");

            catalogs.Delete(art);
            Assert.DoesNotContain(catalogs.ListAll<DokumentArtCatalogEntry>(useCache: false), e => e.Id == art.Id);
        }

        [Fact]
        public void MissingIdsAndObjects_AreRejected()
        {
            Assert.Throws<NoNullAllowedException>(() => db.Get<IWeitereTaetigkeitRepository>().FindById(null));
            // A null state list is refused even though the business passed along has an id.
            Assert.Throws<NoNullAllowedException>(() => db.Get<IWeitereTaetigkeitRepository>().ListByBetriebAndState(new Betrieb { Id = "1" }, null));
            Assert.Throws<NoNullAllowedException>(() => db.Get<IChecklistResultRepository>().ListByKontrolleId(""));
            Assert.Throws<NoNullAllowedException>(() => db.Get<IBetriebsBesuchRepository>().Store(null));
            // A file object that was never stored is refused as well.
            Assert.Throws<NoNullAllowedException>(() => db.Get<IAttachedFileRepository>().LoadContentOfAttachedFile(new AttachedFile()));
            Assert.Null(db.Get<IAttachedDocumentRepository>().FindById(null));
        }

        /// <summary>
        /// Personal and Behoerde are used right after construction, so Account must create them
        /// itself. The surname is read back after a visit is stored.
        /// </summary>
        private static Account NewAccount()
        {
            var account = new Account();
            account.Personal.Nachname = "Bauer";
            account.Behoerde.Bezeichnung = "Landratsamt";
            return account;
        }
    }
}
