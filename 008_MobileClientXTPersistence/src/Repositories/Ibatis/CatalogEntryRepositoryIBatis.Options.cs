/*
 * Maps each catalog entry type to its table and, optionally, to the stem of its iBatis statement
 * ids, and turns that entry into the options object used for catalog type T.
 * GetCatalogEntryQueryOptions looks up typeof(T) in the static table on every call. A null stem
 * yields Entity Framework options that carry only the table name. A stem yields iBatis options
 * whose three statement ids are built from it, and two of these types also get a row delegate. The
 * table is built once, when the class is first used, and is shared by all instances.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
	public partial class CatalogEntryRepositoryIBatis
	{
		/// <summary>
		/// Table of each catalog type and, for the catalogs stored through iBatis, the stem of their statement ids
		/// (get&lt;Stem&gt;CatalogEntries, insert&lt;Stem&gt;CatalogEntry, update&lt;Stem&gt;CatalogEntry in IBatis/Maps/Catalogs.xml).
		/// Catalogs without a stem are mapped by Entity Framework (EntityFramework/Mappings/Catalogs).
		/// </summary>
		private static readonly Dictionary<Type, CatalogTableInfo> catalogTables = new Dictionary<Type, CatalogTableInfo>
			{
				{ typeof(AngebotsformenCatalogEntry), new CatalogTableInfo("CAT_ANGEBOTSFORMEN", "Angebotsformen") },
				{ typeof(AnlieferOrteCatalogEntry), new CatalogTableInfo("CAT_ANLIEFERORTE", "AnlieferOrte") },
				{ typeof(AnredenCatalogEntry), new CatalogTableInfo("CAT_ANREDEN", "Anreden") },
				{ typeof(AuszeichnungenCatalogEntry), new CatalogTableInfo("CAT_AUSZEICHNUNGEN", "Auszeichnungen") },
				{ typeof(BehoerdenPersonalCatalogEntry), new CatalogTableInfo("CAT_BEHOERDEN_PERSONAL", null) },
				{ typeof(BetriebsartKategorieCatalogEntry), new CatalogTableInfo("CAT_BETRIEBSARTEN_KATEGORIE", null) },
				{ typeof(BetriebsartenCatalogEntry), new CatalogTableInfo("CAT_BETRIEBSARTEN", null) },
				{ typeof(BezeichnungsFundstellenCatalogEntry), new CatalogTableInfo("CAT_BEZFUNDSTELLEN", "BezeichnungsFundstellen") },
				{ typeof(BezugsMasseinheitCatalogEntry), new CatalogTableInfo("CAT_BEZUGSMASSEINHEITEN", null) },
				{ typeof(BezugsquellenArtenCatalogEntry), new CatalogTableInfo("CAT_BEZUGSQUELLENARTEN", "BezugsquellenArten") },
				{ typeof(CheckListCatalogEntry), new CatalogTableInfo("CAT_CHECKLISTS", "CheckList") },
				{ typeof(DatenloggerCatalogEntry), new CatalogTableInfo("CAT_DATENLOGGER", "Datenlogger") },
				{ typeof(DokumentArtCatalogEntry), new CatalogTableInfo("CAT_DOKUMENTARTEN", null) },
				{ typeof(EinheitenCatalogEntry), new CatalogTableInfo("CAT_EINHEITEN", null) },
				{ typeof(EntnahmeplatzCatalogEntry), new CatalogTableInfo("CAT_ENTNAHMEPLATZARTEN", null) },
				{ typeof(EntschaedigungenCatalogEntry), new CatalogTableInfo("CAT_ENTSCHAEDIGUNGEN", "Entschaedigungen") },
				{ typeof(ExterneProbenkennungsArtenCatalogEntry), new CatalogTableInfo("CAT_EXTERNEPROBENKENNUNGEN", "ExterneProbenkennungsArten") },
				{ typeof(FachbereicheCatalogEntry), new CatalogTableInfo("CAT_FACHBEREICHE", "Fachbereiche") },
				{ typeof(FreierAuftragCatalogEntry), new CatalogTableInfo("CAT_FREIE_AUFTRAEGE", "FreierAuftrag") },
				{ typeof(FuttermittelFormenCatalogEntry), new CatalogTableInfo("CAT_FUTTERMITTELFORMEN", "FuttermittelFormen") },
				{ typeof(FuttermittelartCatalogEntry), new CatalogTableInfo("CAT_FUTTERMITTELARTEN", null) },
				{ typeof(FuttermittelartKategorieCatalogEntry), new CatalogTableInfo("CAT_FUTTERMITTELARTEN_KATEGORIE", "FuttermittelartKategorie") },
				{ typeof(GebindeCatalogEntry), new CatalogTableInfo("CAT_GEBINDE", null) },
				{ typeof(GemeindenCatalogEntry), new CatalogTableInfo("CAT_GEMEINDEN", "Gemeinden") },
				{ typeof(GeschlechtCatalogEntry), new CatalogTableInfo("CAT_GESCHLECHT", "Geschlecht") },
				{ typeof(GzpCatalogEntry), new CatalogTableInfo("CAT_GZP", "Gzp") },
				{ typeof(HaendlerCatalogEntry), new CatalogTableInfo("CAT_HAENDLER", "Haendler") },
				{ typeof(HaltbarkeitsArtenCatalogEntry), new CatalogTableInfo("CAT_HALTBARKEITSARTEN", "HaltbarkeitsArten") },
				{ typeof(HaltungsformGefluegelCatalogEntry), new CatalogTableInfo("CAT_HF_GEFLUEGEL", "HaltungsformGefluegel") },
				{ typeof(HaltungsformWildCatalogEntry), new CatalogTableInfo("CAT_HF_WILD", "HaltungsformWild") },
				{ typeof(HandelCatalogEntry), new CatalogTableInfo("CAT_HANDEL", null) },
				{ typeof(HerkunftAngabenCatalogEntry), new CatalogTableInfo("CAT_HERKUNFT_ANGABEN", "HerkunftAngaben") },
				{ typeof(HerkunftCatalogEntry), new CatalogTableInfo("CAT_HERKUNFT", "Herkunft") },
				{ typeof(HerstellerCatalogEntry), new CatalogTableInfo("CAT_HERSTELLER", null) },
				{ typeof(HerstellerMahlMischCatalogEntry), new CatalogTableInfo("CAT_HERSTELLER_MAHL_MISCH", null) },
				{ typeof(HygMaterialCatalogEntry), new CatalogTableInfo("CAT_HYG_MATERIAL", null) },
				{ typeof(HygPSchwerpunkteCatalogEntry), new CatalogTableInfo("CAT_HYGP_SCHWERPUNKTE", "HygPSchwerpunkte") },
				{ typeof(HygProbenartenCatalogEntry), new CatalogTableInfo("CAT_HYG_PROBENARTEN", "HygProbenarten") },
				{ typeof(HygTierartCatalogEntry), new CatalogTableInfo("CAT_HYG_TIERART", null) },
				{ typeof(InverkehrbringerArtenCatalogEntry), new CatalogTableInfo("CAT_INVERKEHRBRINGERARTEN", null) },
				{ typeof(JaNeinCatalogEntry), new CatalogTableInfo("CAT_JA_NEIN", "JaNein") },
				{ typeof(JahresUmsatzCatalogEntry), new CatalogTableInfo("CAT_JAHRESUMSATZ", null) },
				{ typeof(KSchwerpunkteCatalogEntry), new CatalogTableInfo("CAT_K_SCHWERPUNKTE", "KSchwerpunkte") },
				{ typeof(KennzeichnungCatalogEntry), new CatalogTableInfo("CAT_KENNZEICHNUNGEN", "Kennzeichnung") },
				{ typeof(KontrollPunkteCatalogEntry), new CatalogTableInfo("CAT_KONTROLLPUNKTE", null) },
				{ typeof(KontrollartenCatalogEntry), new CatalogTableInfo("CAT_KONTROLLARTEN", "Kontrollarten") },
				{ typeof(KontrollpunktAssistentRootNodeCatalogEntry), new CatalogTableInfo("CAT_KPA_ROOT_NODES", null) },
				{ typeof(KontrollpunktAssistentTreeNodeCatalogEntry), new CatalogTableInfo("CAT_KPA_TREE_NODES", null) },
				{ typeof(KuehlungenCatalogEntry), new CatalogTableInfo("CAT_KUEHLUNGEN", "Kuehlungen") },
				{ typeof(LaenderCatalogEntry), new CatalogTableInfo("CAT_LAENDER", null) },
				{ typeof(LagerCatalogEntry), new CatalogTableInfo("CAT_LAGER", "Lager") },
				{ typeof(LagerungCatalogEntry), new CatalogTableInfo("CAT_LAGERUNG", null) },
				{ typeof(LieferantCatalogEntry), new CatalogTableInfo("CAT_LIEFERANTEN", null) },
				{ typeof(LiefernachweisArtCatalogEntry), new CatalogTableInfo("CAT_LIEFERNACHWEISARTEN", "LiefernachweisArt") },
				{ typeof(MassnahmeStatusCatalogEntry), new CatalogTableInfo("CAT_MASSNAHME_STATUS", "MassnahmeStatus") },
				{ typeof(MassnahmenCatalogEntry), new CatalogTableInfo("CAT_MASSNAHMEN", "Massnahmen") },
				{ typeof(MassnahmenSchwereGradCatalogEntry), new CatalogTableInfo("CAT_MASSNAHMEN_SCHWEREGRAD", "MassnahmenSchwereGrad") },
				{ typeof(MerkblaetterCatalogEntry), new CatalogTableInfo("CAT_MERKBLAETTER", null) },
				{ typeof(MonateCatalogEntry), new CatalogTableInfo("CAT_MONATE", "Monate") },
				{ typeof(NachweisErwerbCatalogEntry), new CatalogTableInfo("CAT_NACHWEIS_ERWERB", "NachweisErwerb") },
				{ typeof(NrkpMaterialCatalogEntry), new CatalogTableInfo("CAT_NRKP_MATERIAL", null) },
				{ typeof(NrkpPSchwerpunkteCatalogEntry), new CatalogTableInfo("CAT_NRKPP_SCHWERPUNKTE", "NrkpPSchwerpunkte") },
				{ typeof(NrkpProbenartenCatalogEntry), new CatalogTableInfo("CAT_NRKP_PROBENARTEN", "NrkpProbenarten") },
				{ typeof(NrkpTierartCatalogEntry), new CatalogTableInfo("CAT_NRKP_TIERARTEN", "NrkpTierart") },
				{ typeof(PSchwerpunkteCatalogEntry), new CatalogTableInfo("CAT_P_SCHWERPUNKTE", "PSchwerpunkte") },
				{ typeof(PersonalFunktionCatalogEntry), new CatalogTableInfo("CAT_PERSONALFUNKTION", "PersonalFunktion") },
				{ typeof(PostleitzahlenCatalogEntry), new CatalogTableInfo("CAT_POSTLEITZAHLEN", "Postleitzahlen") },
				{ typeof(PraxisArtenCatalogEntry), new CatalogTableInfo("CAT_PRAXISARTEN", "PraxisArten") },
				{ typeof(ProbenahmeMethodenCatalogEntry), new CatalogTableInfo("CAT_PROBENAHME_METHODEN", "ProbenahmeMethoden") },
				{ typeof(ProbenahmeOrtCatalogEntry), new CatalogTableInfo("CAT_PROBENAHME_ORT", "ProbenahmeOrt") },
				{ typeof(ProbenartenCatalogEntry), new CatalogTableInfo("CAT_PROBENARTEN", "Probenarten") },
				{ typeof(ProbenplanJahrCatalogEntry), new CatalogTableInfo("CAT_PROBENPLAN_JAHR", null) },
				{ typeof(ProbenummerCatalogEntry), new CatalogTableInfo("CAT_PROBENUMMERN", "Probenummer") },
				{ typeof(ProduktartenCatalogEntry), new CatalogTableInfo("CAT_PRODUKTARTEN", "Produktarten") },
				{ typeof(ProduktklasseMarktkontrolleCatalogEntry), new CatalogTableInfo("CAT_PRODUKTKLASSEN_MARKTKONTR", "ProduktklasseMarktkontrolle") },
				{ typeof(QmArbeitsAnweisungenCatalogEntry), new CatalogTableInfo("CAT_QM_AAW", "QmArbeitsAnweisungen") },
				{ typeof(RisikoBeurteilungsartenCatalogEntry), new CatalogTableInfo("CAT_RISIKO_BEURTEILUNGSARTEN", "RisikoBeurteilungsarten") },
				{ typeof(RisikoKlassenCatalogEntry), new CatalogTableInfo("CAT_RISIKO_KLASSEN", "RisikoKlassen") },
				{ typeof(SachkundeNachweisCatalogEntry), new CatalogTableInfo("CAT_SACHKUNDENACHWEISE", "SachkundeNachweis") },
				{ typeof(SoftwareCatalogEntry), new CatalogTableInfo("CAT_SOFTWARE", "Software") },
				{ typeof(StoffgruppeCatalogEntry), new CatalogTableInfo("CAT_STOFFGRUPPEN", "Stoffgruppe") },
				{ typeof(TextBlockCatalogEntry), new CatalogTableInfo("CAT_TEXTBLOCKS", "TextBlock") },
				{ typeof(TextElementCatalogEntry), new CatalogTableInfo("CAT_TEXTELEMENTS", "TextElement") },
				{ typeof(TierartenCatalogEntry), new CatalogTableInfo("CAT_TIERARTEN", null) },
				{ typeof(TierhalterCatalogEntry), new CatalogTableInfo("CAT_TIERHALTER", "Tierhalter") },
				{ typeof(TransportCatalogEntry), new CatalogTableInfo("CAT_TRANSPORT", null) },
				{ typeof(TransporteurCatalogEntry), new CatalogTableInfo("CAT_TRANSPORTEURE", "Transporteur") },
				{ typeof(UntersuchungsAemterCatalogEntry), new CatalogTableInfo("CAT_UAEMTER", "UntersuchungsAemter") },
				{ typeof(UntersuchungsAemterUstellenCatalogEntry), new CatalogTableInfo("CAT_UAEMTER_USTELLEN", "UntersuchungsAemterUstellen") },
				{ typeof(UntersuchungsAuftragCatalogEntry), new CatalogTableInfo("CAT_UNTERSUCHUNGSAUFTRAEGE", null) },
				{ typeof(UntersuchungsZieleCatalogEntry), new CatalogTableInfo("CAT_UZIELE", "UntersuchungsZiele") },
				{ typeof(VeaTopTenCatalogEntry), new CatalogTableInfo("CAT_KPA_TOP_TEN", null) },
				{ typeof(VerarbeitungenCatalogEntry), new CatalogTableInfo("CAT_VERARBEITUNGEN", "Verarbeitungen") },
				{ typeof(VerpackungenCatalogEntry), new CatalogTableInfo("CAT_VERPACKUNGEN", "Verpackungen") },
				{ typeof(VersandartenCatalogEntry), new CatalogTableInfo("CAT_VERSANDARTEN", "Versandarten") },
				{ typeof(VerschlussArtenCatalogEntry), new CatalogTableInfo("CAT_VERSCHLUSSARTEN", "VerschlussArten") },
				{ typeof(VertriebsOrganisationCatalogEntry), new CatalogTableInfo("CAT_VERTRIEBSORGANISATION", null) },
				{ typeof(VorgangCatalogEntry), new CatalogTableInfo("CAT_VORGAENGE", "Vorgang") },
				{ typeof(WeitereTaetigkeitsArtenCatalogEntry), new CatalogTableInfo("CAT_WT_ARTEN", null) },
				{ typeof(ZusatzMatrixCodeAngabenCatalogEntry), new CatalogTableInfo("CAT_ZUS_MC_ANGABEN", "ZusatzMatrixCodeAngaben") },
			};

		/// <summary>
		/// Pairs a catalog's table name with its statement stem, and only a null stem marks the
		/// catalog for Entity Framework. The table is filled with collection-initializer Add calls,
		/// so listing a type twice throws while the static field is initialized, and the class then
		/// cannot be used at all.
		/// </summary>
		private class CatalogTableInfo
		{
			/// <summary>
			/// Neither argument is checked: a null table name is stored as given and passed into
			/// the options unchanged.
			/// </summary>
			public CatalogTableInfo(string tableName, string statementStem)
			{
				TableName = tableName;
				StatementStem = statementStem;
			}

			/// <summary>
			/// Private setters keep an entry fixed once the table is built, so every lookup of a
			/// type yields the same pair.
			/// </summary>
			public string TableName { get; private set; }

			/// <summary>
			/// Null for Entity Framework catalogs. Otherwise it is placed between get/insert/update
			/// and CatalogEntries/CatalogEntry, so it must match the ids in the iBatis map letter
			/// for letter.
			/// </summary>
			public string StatementStem { get; private set; }
		}

		/// <summary>
		/// How entries of the catalog type T are read and written: the iBatis statements of its table (with the row delegate
		/// that completes RisikoBeurteilungsarten and TextElement entries), or Entity Framework. Throws NotSupportedException
		/// for a type that is no known catalog.
		/// </summary>
		private CatalogTypeOptions<T> GetCatalogEntryQueryOptions<T>() where T : CommonCatalogEntry
		{
			CatalogTableInfo info;
			// The lookup uses the exact type T. A subclass of a listed catalog type is not found
			// and throws below, even though it meets the CommonCatalogEntry constraint. Concurrent
			// reads of the shared dictionary are fine as long as nothing adds to it.
			if (!catalogTables.TryGetValue(typeof(T), out info))
			{
				// Failing here, before any options exist, stops an unlisted type from ever being
				// given a table or statement ids. The message names the full type so the missing
				// dictionary entry is easy to locate.
				throw new NotSupportedException("Unknown catalog type " + typeof(T).FullName);
			}

			// Null is the only test. Example: BehoerdenPersonalCatalogEntry has no stem, so it
			// returns Entity Framework options with CatalogTableName CAT_BEHOERDEN_PERSONAL, and
			// no statement ids or row delegate are set on them.
			if (info.StatementStem == null)
			{
				return new CatalogTypeOptionsEntityFramework<T> { CatalogTableName = info.TableName };
			}

			// Example for AnredenCatalogEntry, whose stem is Anreden: table CAT_ANREDEN,
			// QueryStatementId getAnredenCatalogEntries, InsertStatementId
			// insertAnredenCatalogEntry and UpdateStatementId updateAnredenCatalogEntry. The query
			// id is plural (CatalogEntries), while the insert and update ids are singular
			// (CatalogEntry).
			var options = new CatalogTypeOptionsIBatis<T>
				{
					CatalogTableName = info.TableName,
					QueryStatementId = "get" + info.StatementStem + "CatalogEntries",
					InsertStatementId = "insert" + info.StatementStem + "CatalogEntry",
					UpdateStatementId = "update" + info.StatementStem + "CatalogEntry"
				};

			// Only these two types get a row delegate; every other iBatis catalog keeps the
			// default RowDelegate of CatalogTypeOptionsIBatis. Both types have a stem, so these
			// exact-type checks are only reached on the iBatis path, and giving either type a null
			// stem would drop its delegate silently.
			if (typeof(T) == typeof(RisikoBeurteilungsartenCatalogEntry))
			{
				// Assigned as a method group; it is not invoked here.
				options.RowDelegate = RisikoBeurteilungsartenCatalogEntryRowDelegate;
			}
			else if (typeof(T) == typeof(TextElementCatalogEntry))
			{
				// The same pattern as above, applied to TextElementCatalogEntry.
				options.RowDelegate = TextElementCatalogEntryRowDelegate;
			}

			// A new options object is built on every call, so a caller that changes it does not
			// affect later lookups of the same type.
			return options;
		}
	}
}
