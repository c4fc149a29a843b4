/*
 * Tests the Betrieb repository on the LM database of the Persistence collection fixture.
 * StoreBetrieb saves a Betrieb with one BetriebsNummer, a Hauptbetriebsart and one responsible
 * person. Each test then reads it back, searches for it or deletes it. The fixture's database is
 * kept for the whole collection, so rows from other test classes stay in it, and each Betrieb here
 * gets its own ExternalId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Search;
using Xunit;

namespace MobileClientXT.Persistence.Tests
{
    [Collection("Persistence")]
    public class BetriebRepositoryTests
    {
        private readonly PersistenceFixture fixture;

        public BetriebRepositoryTests(PersistenceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The Betrieb is stored before the Betriebsart and BetriebsPersonal that point to it. The
        /// BetriebsNummer is only added to its list, so the Betrieb's own Store call is what saves
        /// it.
        /// </summary>
        private Betrieb StoreBetrieb(string bezeichnung, string externalId)
        {
            var repository = fixture.Get<IBetriebRepository>();
            var betrieb = new Betrieb { Bezeichnung = bezeichnung, Ort = "Musterstadt", Plz = "12345", ExternalId = externalId, State = MutableState.CLOSED };
            betrieb.BetriebsNummerList.Add(new BetriebsNummer { Betrieb = betrieb, NummernArtBezeichnung = "Registriernummer", Nummer = "DE-4711" });
            repository.Store(betrieb);
            fixture.Get<IBetriebsartRepository>().Store(new Betriebsart { Betrieb = betrieb, Name = "Metzgerei", IsHauptBetriebsArt = true });
            fixture.Get<IBetriebsPersonalRepository>().Store(new BetriebsPersonal { Betrieb = betrieb, Vorname = "Erika", Nachname = "Muster", IsVerantwortlicher = true });
            return betrieb;
        }

        [Fact]
        public void Store_FindByIdAndExternalId_SearchList_Delete()
        {
            var repository = fixture.Get<IBetriebRepository>();
            Betrieb betrieb = StoreBetrieb("Metzgerei Lindenhof", "EXT-BETRIEB-1");

            Betrieb found = repository.FindById(betrieb.Id);
            Assert.Equal("Metzgerei Lindenhof", found.Bezeichnung);
            // HauptBetriebsart and BetriebsPersonalList are filled on read from the rows that the
            // other two repositories stored in StoreBetrieb.
            Assert.Equal("Metzgerei", found.HauptBetriebsArt.Name);
            Assert.Equal("Muster", found.BetriebsPersonalList.Single().Nachname);
            Assert.True(found.BetriebsPersonalList.Single().IsVerantwortlicher);
            Assert.Equal("DE-4711", found.BetriebsNummerList.Single().Nummer);
            Assert.Equal(betrieb.Id, repository.FindByExternalId("EXT-BETRIEB-1").Id);

            // Both lowercase words are expected to match, one in the Bezeichnung and one in the
            // Ort, and Single expects exactly one hit.
            Assert.Equal(betrieb.Id, repository.ListAll(new SearchRequest("lindenhof musterstadt")).Single().Id);
            // The favourites filter finds nothing until SetLocalBetriebsFavorit marks the Betrieb;
            // after that it gives exactly one result.
            Assert.Empty(repository.ListAll(new SearchRequest("lindenhof"), new BetriebSearchParam { SearchMeineFavoriten = true }));
            repository.SetLocalBetriebsFavorit(betrieb, 1);
            Assert.Single(repository.ListAll(new SearchRequest("lindenhof"), new BetriebSearchParam { SearchMeineFavoriten = true }));

            repository.Delete(betrieb);
            Assert.Null(repository.FindById(betrieb.Id));
            // Deleting the Betrieb is expected to remove its Betriebsart rows as well.
            Assert.Empty(fixture.Get<IBetriebsartRepository>().ListByBetrieb(betrieb));
        }

        [Fact]
        public void FindByIdAndStore_WithZulassungsNummer_DoesNotStoreTheDisplayEntry()
        {
            var repository = fixture.Get<IBetriebRepository>();
            Betrieb betrieb = StoreBetrieb("Molkerei Talblick", "EXT-BETRIEB-4");
#pragma warning disable 618
            betrieb.ZulassungsNummer = "DE BY 123 EG";
#pragma warning restore 618
            repository.Store(betrieb);

            // Two rounds of loading and storing again check that this does not add entries to
            // BetriebsNummerList.
            repository.Store(repository.FindById(betrieb.Id));
            repository.Store(repository.FindById(betrieb.Id));

            Betrieb found = repository.FindById(betrieb.Id);
            // Exactly these two Nummer values, in this order, are expected, so the
            // ZulassungsNummer text is not among them.
            Assert.Equal(new[] { "", "DE-4711" }, found.BetriebsNummerList.Select(n => n.Nummer));
        }

        [Fact]
        public void SearchList_DateFilter_FindsOnlyBetriebeWithOpenTerminInRange()
        {
            var repository = fixture.Get<IBetriebRepository>();
            Betrieb mitTermin = StoreBetrieb("Baeckerei Sonnenschein", "EXT-BETRIEB-2");
            StoreBetrieb("Baeckerei Mondschein", "EXT-BETRIEB-3");
            fixture.Get<ITerminRepository>().Store(new Termin { Betrieb = mitTermin, Terminart = Termin.TerminArtType.Wiedervorlage, FaelligBis = new DateTime(2030, 5, 10) });

            var search = new BetriebSearchParam { SearchNachkontrollTermin = true, FilterTermin = FilterTermin.NACHKONTROLLE, FromDate = new DateTime(2030, 5, 1), ToDate = new DateTime(2030, 5, 31) };
            // The Termin is due on 10 May, inside the range of 1 to 31 May, so only Sonnenschein
            // is found. Mondschein has no Termin.
            Assert.Equal(mitTermin.Id, repository.ListAll(new SearchRequest("baeckerei"), search).Single().Id);

            // With the end moved to 9 May, the due date of 10 May falls outside the range and the
            // same search finds nothing.
            search.ToDate = new DateTime(2030, 5, 9);
            Assert.Empty(repository.ListAll(new SearchRequest("baeckerei"), search));
        }
    }
}
