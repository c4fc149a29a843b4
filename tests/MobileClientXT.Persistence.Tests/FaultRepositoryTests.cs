using System;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Search;
using Xunit;

namespace MobileClientXT.Persistence.Tests
{
    /// <summary>Faults seen through the repositories with FbGlobal.Current set (LM, by the fixture).</summary>
    [Collection("Persistence")]
    public class FaultRepositoryTests
    {
        private readonly PersistenceFixture fixture;

        public FaultRepositoryTests(PersistenceFixture fixture)
        {
            this.fixture = fixture;
        }

        private Betrieb StoreBetrieb(string bezeichnung, params Betriebsart[] betriebsarten)
        {
            var betrieb = new Betrieb { Bezeichnung = bezeichnung, Ort = "Musterstadt", ExternalId = Guid.NewGuid().ToString("N") };
            fixture.Get<IBetriebRepository>().Store(betrieb);
            foreach (var betriebsart in betriebsarten)
            {
                betriebsart.Betrieb = betrieb;
                fixture.Get<IBetriebsartRepository>().Store(betriebsart);
            }
            return betrieb;
        }

        /// <summary>
        /// The search BetriebController starts when the Hauptbetriebsart is not relevant: the search text still filters,
        /// over all Betriebsarten, and a Betrieb without Nebenbetriebsart is found too.
        /// </summary>
        [Fact]
        public void Search_InAllAndNebenbetriebsart_KeepsTheSearchTextFilter()
        {
            var repository = fixture.Get<IBetriebRepository>();
            Betrieb lindenhof = StoreBetrieb("Metzgerei Lindenhof", new Betriebsart { Name = "Metzgerei", IsHauptBetriebsArt = true });
            Betrieb imbiss = StoreBetrieb("Eichenkrug", new Betriebsart { Name = "Gaststaette", IsHauptBetriebsArt = true }, new Betriebsart { Name = "Lindenimbiss" });
            StoreBetrieb("Baeckerei Sonnenblume", new Betriebsart { Name = "Baeckerei", IsHauptBetriebsArt = true }, new Betriebsart { Name = "Cafe" });
            var searchParams = new BetriebSearchParam { SearchHauptBetriebsart = false, SearchInAllAndNebenbetriebsart = true };

            var found = repository.ListAll(new SearchRequest("linden"), searchParams).Select(b => b.Id).ToList();

            Assert.Equal(new[] { lindenhof.Id, imbiss.Id }.OrderBy(id => id), found.OrderBy(id => id));
        }

        /// <summary>A Betrieb without Jahresumsatz is read in LM; one with it gets its catalog entry.</summary>
        [Fact]
        public void FindById_InLm_ReadsBetriebWithAndWithoutJahresumsatz()
        {
            var repository = fixture.Get<IBetriebRepository>();
            var umsatz = new JahresUmsatzCatalogEntry { Name = "bis 2 Mio", Code = "U2", ExternalId = 1602 };
            fixture.Get<ICatalogEntryRepository>().Store(umsatz);
            Betrieb ohne = StoreBetrieb("Ohne Umsatz");
            var mit = new Betrieb { Bezeichnung = "Mit Umsatz", ExternalId = "B-UMSATZ", JahresUmsatz = umsatz };
            repository.Store(mit);

            Assert.Null(repository.FindById(ohne.Id).JahresUmsatz);
            Assert.Equal("bis 2 Mio", repository.FindById(mit.Id).JahresUmsatz.Name);
        }

        /// <summary>A sent FM sample gets its history entry with the FM kind.</summary>
        [Fact]
        public void SetState_Transmitted_CreatesHistoryWithTheSamplesKind()
        {
            var repository = fixture.Get<IFmProbenahmeRepository>();
            var probe = new FmProbenahme { Betrieb = StoreBetrieb("Futtermittelwerk"), Nummer = "FM-1616" };
            repository.Store(probe);

            repository.SetState(probe, MutableState.TRANSMITTED);

            var historie = fixture.Get<ITaetigkeitHistorieRepository>().ListAll().Single(h => h.Info == "Probenummer:\nFM-1616");
            Assert.Equal(TaetigkeitType.ltFmProbenahme, historie.HistorieTaetigkeitType);
        }

        /// <summary>
        /// A NRKP plan position deleted, as the NRKP plan import deletes the positions the server no longer sends, takes
        /// its materials and their links with it.
        /// </summary>
        [Fact]
        public void NrkpProbenplanPosition_Delete_RemovesItsMaterialsAndTheirLinks()
        {
            var repository = fixture.Get<INrkpProbenplanPositionRepository>();
            var position = new NrkpProbenplanPosition { Bezeichnung = "Rueckstaende Schwein", ExternalId = "PP-NRKP-DEL" };
            var material = new NrkpMaterial { Bemerkung = "Niere", Anzahl = 2 };
            position.Materialien.Add(material);
            repository.Store(position);

            repository.Delete(position);

            Assert.Empty(fixture.Get<DomainTypeHelper>().FindAllAssociationsForBaseDomainObject<DomainType>(position, "PPLAN_POS_NRKP_MATERIAL", "PROBENPLAN_POSITIONEN_ID", "NRKP_MATERIAL_ID", id => new DomainType { Id = id }));
            Assert.Null(fixture.Get<INrkpMaterialRepository>().FindById(material.Id));
        }
    }
}
