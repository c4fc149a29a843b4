/*
 * Stores the Taetigkeiten of a Betrieb through their repositories and checks that reading them
 * back gives the same object graph. These are an LM control with areas, points and a measure,
 * samples of four kinds, Termine and a risk assessment. Each test makes its own Betrieb with
 * NewBetrieb, so lists by Betrieb see only that test's rows. Lists by state can also hold rows
 * from other tests in the collection's shared database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Repositories;
using Xunit;

namespace MobileClientXT.Persistence.Tests
{
    [Collection("Persistence")]
    public class TaetigkeitRepositoryTests
    {
        private readonly PersistenceFixture fixture;

        public TaetigkeitRepositoryTests(PersistenceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A new Guid as ExternalId gives every Betrieb its own key, since the fixture's database
        /// is kept for all tests of the collection.
        /// </summary>
        private Betrieb NewBetrieb(string bezeichnung)
        {
            var betrieb = new Betrieb { Bezeichnung = bezeichnung, Ort = "Musterstadt", ExternalId = Guid.NewGuid().ToString("N") };
            fixture.Get<IBetriebRepository>().Store(betrieb);
            return betrieb;
        }

        [Fact]
        public void LmKontrolle_WithKontrollBereicheAndMassnahme_IsStoredAndReadBack()
        {
            var repository = fixture.Get<ILmKontrolleRepository>();
            Betrieb betrieb = NewBetrieb("Kontrollbetrieb");
            // This KontrollPunkt object goes both into the KontrollBereich and into the Massnahme,
            // and the Massnahme is later expected to point at that same stored row.
            var verstoss = new LmKontrollPunkt { KontrollPunktBezeichnung = "Hygiene Kuehlraum", IsKontrolliert = true, IsVerstoss = true, Pos = 1 };
            var bereich = new LmKontrollBereich { Name = "Kuehlraum", IsKontrolliert = true };
            bereich.KontrollPunkte.Add(verstoss);
            bereich.KontrollPunkte.Add(new LmKontrollPunkt { KontrollPunktBezeichnung = "Temperatur", IsKontrolliert = true, Pos = 2 });
            var kontrolle = new LmKontrolle { Betrieb = betrieb, StartTime = new DateTime(2024, 3, 4, 10, 0, 0), Aktenzeichen = "AZ-1", Account = new Account() };
            kontrolle.Account.Personal.Nachname = "Pruefer";
            kontrolle.KontrollBereiche.Add(bereich);
            // The Massnahme refers back to the Kontrolle and is saved through the Kontrolle's
            // Massnahmen list, not through its own repository.
            var massnahme = new Massnahme { Betrieb = betrieb, Taetigkeit = kontrolle, Bezeichnung = "Reinigung anordnen", Datum = kontrolle.StartTime };
            massnahme.KontrollPunkte.Add(verstoss);
            kontrolle.Massnahmen.Add(massnahme);

            // A single Store call on the Kontrolle. The reads below expect the KontrollBereich,
            // both KontrollPunkte and the Massnahme to have been saved with it.
            repository.Store(kontrolle);

            LmKontrolle found = repository.FindById(kontrolle.Id);
            Assert.Equal("AZ-1", found.Aktenzeichen);
            Assert.Equal(kontrolle.StartTime, found.StartTime);
            Assert.Equal("Pruefer", found.Account.Personal.Nachname);
            Assert.Equal(betrieb.Id, found.Betrieb.Id);
            KontrollBereichBase foundBereich = found.KontrollBereiche.Single();
            // The points come back in Pos order 1, 2, so index 0 is the one marked as Verstoss.
            Assert.Equal(new[] { "Hygiene Kuehlraum", "Temperatur" }, foundBereich.KontrollPunkte.Select(p => ((LmKontrollPunkt)p).KontrollPunktBezeichnung));
            Assert.True(foundBereich.KontrollPunkte[0].IsVerstoss);
            Massnahme foundMassnahme = found.Massnahmen.Single();
            Assert.Equal("Reinigung anordnen", foundMassnahme.Bezeichnung);
            // The Massnahme's point has the Id of verstoss, so it links to the KontrollPunkt saved
            // with the KontrollBereich rather than to a second copy.
            Assert.Equal(verstoss.Id, foundMassnahme.KontrollPunkte.Single().Id);
            // The Betrieb is new and has one Kontrolle with a Verstoss, so the list holds exactly
            // that Kontrolle.
            Assert.Equal(new[] { kontrolle.Id }, repository.ListByBetriebMitVerstoss(betrieb).Select(k => k.Id));

            repository.SetState(found, MutableState.CLOSED);
            // This uses Contains rather than an exact list because closed Kontrollen from other
            // tests may share the database.
            Assert.Contains(repository.ListByState(MutableState.CLOSED), k => k.Id == kontrolle.Id);
            repository.Delete(found);
            Assert.Null(repository.FindById(kontrolle.Id));
            // Deleting the Kontrolle is expected to delete its Massnahme too, leaving the Betrieb
            // with none.
            Assert.Empty(fixture.Get<IMassnahmeRepository>().ListByBetrieb(betrieb));
        }

        [Fact]
        public void Probenahmen_OfEachKind_AreStoredCheckedForProbenummerAndListedByState()
        {
            Betrieb betrieb = NewBetrieb("Probenbetrieb");
            var lm = fixture.Get<ILmProbenahmeRepository>();
            var hyg = fixture.Get<IHygProbenahmeRepository>();
            var nrkp = fixture.Get<INrkpProbenahmeRepository>();

            // The LM number is stored in lower case and the HYG number in upper case. The lookups
            // below use the other case, so ExistsWithProbeNummer is expected to ignore case.
            var lmProbe = new LmProbenahme { Betrieb = betrieb, Nummer = "lm-2024-1", StartTime = new DateTime(2024, 1, 2), Bezeichnung = "Hackfleisch", IsAnzahlCa = true, Anzahl = 3 };
            lm.Store(lmProbe);
            hyg.Store(new HygProbenahme { Betrieb = betrieb, Nummer = "HYG-2024-1", StartTime = new DateTime(2024, 1, 3) });
            nrkp.Store(new NrkpProbenahme { Betrieb = betrieb, Nummer = "NRKP-2024-1", StartTime = new DateTime(2024, 1, 4), Alter = 12 });
            var fm = fixture.Get<IFmProbenahmeRepository>();
            fm.Store(new FmProbenahme { Betrieb = betrieb, Nummer = "FM-2024-1", StartTime = new DateTime(2024, 1, 5) });

            LmProbenahme found = lm.FindById(lmProbe.Id);
            Assert.Equal("Hackfleisch", found.Bezeichnung);
            Assert.True(found.IsAnzahlCa);
            Assert.Equal(3, found.Anzahl);
            Assert.True(lm.ExistsWithProbeNummer("LM-2024-1"));
            Assert.False(lm.ExistsWithProbeNummer("LM-2024-2"));
            Assert.True(hyg.ExistsWithProbeNummer("hyg-2024-1"));
            Assert.Equal(12, nrkp.ListByBetrieb(betrieb).Single().Alter);
            Assert.True(fm.ExistsWithProbeNummer("fm-2024-1"));

            // After TRANSMITTED, the LM sample is the only LM sample in that state, and the
            // Betrieb has no open LM sample left. The HYG sample's state was never set, yet it is
            // expected to count as OPEN.
            lm.SetState(found, MutableState.TRANSMITTED);
            Assert.Equal(new[] { lmProbe.Id }, lm.ListByState(MutableState.TRANSMITTED).Select(p => p.Id));
            Assert.Empty(lm.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }));
            Assert.Single(hyg.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }));

            lm.Delete(found);
            Assert.Null(lm.FindById(lmProbe.Id));
            // After Delete, the same number is no longer reported as taken.
            Assert.False(lm.ExistsWithProbeNummer("LM-2024-1"));
        }

        [Fact]
        public void Probenahme_StoredAgainAfterLoading_KeepsItsBezugsquelle()
        {
            Betrieb betrieb = NewBetrieb("Bezugsquellenbetrieb");
            var lm = fixture.Get<ILmProbenahmeRepository>();
            var probe = new LmProbenahme { Betrieb = betrieb, Nummer = "LM-2024-BQ", StartTime = new DateTime(2024, 1, 2) };
            probe.BezugsQuellen.Add(BezugsQuelle.CreateBezugsQuelle("Hofladen Sonnenhof", null, null, null, "12345", "Musterstadt", null, false, null));
            lm.Store(probe);

            // Storing the freshly loaded sample again is expected to neither lose nor duplicate
            // the BezugsQuelle, which Single checks below.
            lm.Store(lm.FindById(probe.Id));

            Assert.Equal("Hofladen Sonnenhof", lm.FindById(probe.Id).BezugsQuellen.Single().Quelle.Bezeichnung);
        }

        [Fact]
        public void Termine_OfBetriebAreStoredListedAndReleasedFromTaetigkeit()
        {
            Betrieb betrieb = NewBetrieb("Terminbetrieb");
            var repository = fixture.Get<ITerminRepository>();
            // Stored without an Account, this Kontrolle only serves as the Taetigkeit that the
            // Termin points to.
            var kontrolle = new LmKontrolle { Betrieb = betrieb, StartTime = DateTime.Today, Account = null };
            fixture.Get<ILmKontrolleRepository>().Store(kontrolle);
            var termin = new Termin { Betrieb = betrieb, Terminart = Termin.TerminArtType.NachKontrolle, FaelligBis = new DateTime(2031, 1, 1), Bemerkung = "Nachkontrolle", Taetigkeit = kontrolle, ExternalId = "T-1" };

            repository.Store(termin);

            Termin found = repository.ListByBetrieb(betrieb).Single();
            Assert.Equal(Termin.TerminArtType.NachKontrolle, found.Terminart);
            // The Taetigkeit comes back as its concrete type, LmKontrolle, with the same Id.
            Assert.IsType<LmKontrolle>(found.Taetigkeit);
            Assert.Equal(kontrolle.Id, found.Taetigkeit.Id);
            Assert.Equal(termin.Id, repository.FindByExternalId("T-1").Id);

            // Releasing the association keeps the Termin but clears its Taetigkeit.
            repository.ReleaseAssociationWithTaetigkeit(kontrolle);
            Assert.Null(repository.ListByBetrieb(betrieb).Single().Taetigkeit);
        }

        [Fact]
        public void RiskAssessmentResult_WithPositions_IsStoredAndReadBack()
        {
            Betrieb betrieb = NewBetrieb("Risikobetrieb");
            var catalogs = fixture.Get<ICatalogEntryRepository>();
            // The catalog entries are stored bottom-up: each one is stored before the entry that
            // refers to it (CheckList, then Beurteilungsart, then Klasse).
            var checkList = new CheckListCatalogEntry { Name = "Risiko", Code = "R1", ExternalId = 901 };
            catalogs.Store(checkList);
            var beurteilungsart = new RisikoBeurteilungsartenCatalogEntry { Name = "Lebensmittel", Code = "LM", ExternalId = 902, CheckListCatalogEntry = checkList };
            catalogs.Store(beurteilungsart);
            var klasse = new RisikoKlassenCatalogEntry { Name = "Klasse 3", Code = "3", ExternalId = 903, RangeEnd = 150, RisikoBeurteilungsartenCatalogEntry = beurteilungsart, DeadLine = new DeadLine { Unit = DeadLineUnit.dluMonths, Value = 12 } };
            catalogs.Store(klasse);
            var betriebsart = new Betriebsart { Betrieb = betrieb, Name = "Metzgerei" };
            fixture.Get<IBetriebsartRepository>().Store(betriebsart);
            var repository = fixture.Get<IRiskAssessmentRepository>();
            // PointResult 120.5 equals the sum of the two positions (40 + 80.5) and lies below the
            // RangeEnd of 150. The same Klasse also serves as CalcMethod2CatalogEntry.
            var result = new RiskAssessmentResult { Betrieb = betrieb, Datum = new DateTime(2024, 2, 1), PointResult = 120.5, RiskRemark = "Anhoerung erfolgt",
                RisikoBeurteilungsartenCatalogEntry = beurteilungsart, RisikoKlassenCatalogEntry = klasse, CalcMethod2CatalogEntry = klasse, RisikoBetriebsart = betriebsart };
            result.RiskAssessmentPositions.Add(new RiskAssessmentPositon { GroupName = "Betriebsart", Name = "Metzgerei", Points = 40, Selection = "hoch" });
            result.RiskAssessmentPositions.Add(new RiskAssessmentPositon { GroupName = "Hygiene", Name = "Zustand", Points = 80.5, Selection = "mittel" });

            repository.Store(result);

            RiskAssessmentResult found = repository.FindById(result.Id);
            Assert.Equal(120.5, found.PointResult);
            Assert.Equal(new DateTime(2024, 2, 1), found.Datum);
            Assert.Equal("Klasse 3", found.RisikoKlassenCatalogEntry.Name);
            Assert.Equal(12, found.RisikoKlassenCatalogEntry.DeadLine.Value);
            // The Bezeichnung property gives the Name of the linked RisikoKlasse.
            Assert.Equal("Klasse 3", found.RisikoKlassenCatalogEntryBezeichnung);
            Assert.Equal(checkList.Id, found.RisikoBeurteilungsartenCatalogEntry.CheckListCatalogEntry.Id);
            // The Beurteilungsart's RisikoKlassen hold one group whose second item lists the
            // single Klasse stored above, with RangeEnd 150.
            Assert.Equal(150, found.RisikoBeurteilungsartenCatalogEntry.RisikoKlassen.Single().Item2.Single().RangeEnd);
            // The positions are sorted by Points before comparing, so the order in which they are
            // read back does not matter.
            Assert.Equal(new[] { 40.0, 80.5 }, found.RiskAssessmentPositions.OrderBy(p => p.Points).Select(p => p.Points));
            Assert.Equal(result.Id, repository.ListByBetrieb(betrieb).Single().Id);
        }
    }
}
