/*
 * Checks catalog entries and Textbausteine through their repositories, and the error path of the
 * iBatis mapper, all on the fixture's shared database. Unknown keys and failing statements are
 * expected to give null or an empty list through the repositories and helpers. Only the raw mapper
 * is expected to throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IBatisNet.DataMapper;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;
using Xunit;

namespace MobileClientXT.Persistence.Tests
{
    [Collection("Persistence")]
    public class CatalogAndTextbausteinTests
    {
        private readonly PersistenceFixture fixture;

        public CatalogAndTextbausteinTests(PersistenceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void CatalogEntry_IsStoredFoundByCodeAndExternalId_AndDeleted()
        {
            var catalogs = fixture.Get<ICatalogEntryRepository>();
            var entry = new KSchwerpunkteCatalogEntry { Name = "Allergene", ShortName = "ALG", Code = "K07", ExternalId = 7007, Position = 2 };

            catalogs.Store(entry);

            Assert.Equal("Allergene", catalogs.FindByCode<KSchwerpunkteCatalogEntry>("K07").Name);
            Assert.Equal(entry.Id, catalogs.FindByExternalId<KSchwerpunkteCatalogEntry>(7007).Id);
            Assert.Equal("ALG", catalogs.FindById<KSchwerpunkteCatalogEntry>(entry.Id).ShortName);
            // ListAllExternalIds keys the map by the ExternalId as a string, so 7007 becomes
            // "7007", which maps to the entry's Id.
            Assert.Equal(entry.Id, catalogs.ListAllExternalIds<KSchwerpunkteCatalogEntry>()["7007"]);
            Assert.Contains(catalogs.ListAll<KSchwerpunkteCatalogEntry>(useCache: false), e => e.Id == entry.Id);

            // The entry already got its Id from the first Store, so this second Store updates it,
            // and the same Code now gives the new Name.
            entry.Name = "Allergenkennzeichnung";
            catalogs.Store(entry);
            Assert.Equal("Allergenkennzeichnung", catalogs.FindByCode<KSchwerpunkteCatalogEntry>("K07").Name);

            catalogs.Delete(entry);
            Assert.Null(catalogs.FindByCode<KSchwerpunkteCatalogEntry>("K07"));
        }

        [Fact]
        public void ListAllExternalIds_TwoEntriesWithSameExternalId_GivesNull()
        {
            var catalogs = fixture.Get<ICatalogEntryRepository>();
            // Both Anreden entries share ExternalId 1, so there is no one-to-one map from
            // ExternalId to Id, and the method is expected to return null instead of a dictionary.
            catalogs.Store(new AnredenCatalogEntry { Name = "Herr", Code = "H", ExternalId = 1 });
            catalogs.Store(new AnredenCatalogEntry { Name = "Frau", Code = "F", ExternalId = 1 });

            Assert.Null(catalogs.ListAllExternalIds<AnredenCatalogEntry>());
        }

        [Fact]
        public void Textbausteine_AreStoredListedByNameAndDeleted()
        {
            var repository = fixture.Get<ITextBausteinRepository>();
            // The table is emptied first because the shared database may already hold
            // Textbausteine, and the list below is compared in full.
            repository.DeleteAll();
            var zweiter = new TextBaustein { Name = "Zweiter", Content = "Bitte beachten Sie ...", Position = 1, ExternalId = "TB-2", Edit = true };
            repository.Store(zweiter);
            repository.Store(new TextBaustein { Name = "Erster", Content = "Sehr geehrte Damen und Herren", Position = 2, ExternalId = "TB-1" });

            // The order follows Name, not Position. By Position, Zweiter (1) would come before
            // Erster (2).
            Assert.Equal(new[] { "Erster", "Zweiter" }, repository.ListAll().Select(t => t.Name));
            TextBaustein found = repository.FindByExternalId("TB-2");
            Assert.Equal("Bitte beachten Sie ...", found.Content);
            Assert.True(found.Edit);

            // The found instance carries the Id of zweiter, so deleting it leaves only Erster.
            repository.Delete(found);
            Assert.Equal(new[] { "Erster" }, repository.ListAll().Select(t => t.Name));
        }

        [Fact]
        public void UnknownIds_GiveNullOrEmpty()
        {
            // Ids that were never stored give null, and a Betrieb that was never stored lists no
            // Termine.
            Assert.Null(fixture.Get<IBetriebRepository>().FindById("00000000000000000000000000000000"));
            Assert.Null(fixture.Get<ILmKontrolleRepository>().FindById("00000000000000000000000000000000"));
            Assert.Null(fixture.Get<ILmProbenahmeRepository>().FindById("00000000000000000000000000000000"));
            Assert.Null(fixture.Get<ICatalogEntryRepository>().FindByCode<KSchwerpunkteCatalogEntry>("NO-CODE"));
            Assert.Empty(fixture.Get<ITerminRepository>().ListByBetrieb(new Betrieb { Id = "00000000000000000000000000000000" }));
        }

        [Fact]
        public void UnknownStatementOrTable_RaiseMapperError_WhichGetExternalIdsTurnsIntoNoCache()
        {
            // Works on the raw ISqlMapper of the exported iBatis mapping service, below the
            // repositories.
            ISqlMapper mapper = fixture.Get<DBMappingServiceIBatis>().Mapper;
            // An unknown statement name and a known statement run against a missing table are both
            // expected to raise DataMapperException.
            Assert.Throws<DataMapperException>(() => mapper.QueryForList<Betrieb>("getNoSuchStatement", null));
            Assert.Throws<DataMapperException>(() => mapper.QueryForList<DomainType>("findAllDomainObjects", new Dictionary<string, object> { { "targetTable", "NO_SUCH_TABLE" } }));

            // GetExternalIds is expected to turn that exception into null for the missing table
            // and to return a result for the existing BETRIEBE table.
            Assert.Null(fixture.Get<DomainTypeHelper>().GetExternalIds("NO_SUCH_TABLE"));
            Assert.NotNull(fixture.Get<DomainTypeHelper>().GetExternalIds("BETRIEBE"));
        }
    }
}
