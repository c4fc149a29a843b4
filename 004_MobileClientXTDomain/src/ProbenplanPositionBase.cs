/*
 * Holds one sample plan position: identifying numbers, requested amount and sample scope, sampling
 * and delivery periods, laboratory data, and the Betriebe and Probenahmen linked to it. The only
 * derived values are AmountOpen and the two period strings built by FormatZeitraum.
 */
using MobileClientXT.Domain.Catalogs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain {
	public class ProbenplanPositionBase : Transferable {
		/// <summary>
		/// New positions start OPEN with all four lists empty, so AmountOpen and list consumers see
		/// counts rather than null.
		/// </summary>
		public ProbenplanPositionBase() {
			State = MutableState.OPEN;
			PreferedBetriebsarten = new List<BetriebsartenCatalogEntry>();
			Schwerpunkte = new List<PSchwerpunkteCatalogEntry>();
			Betriebe = new List<Betrieb>();
			Probenahmen = new List<ProbenahmeBase>();
		}

		public string NummerExtern { get; set; }

		public string NummerIntern { get; set; }

		public string ProjektNummer { get; set; }

		public string ProjektBezeichnung { get; set; }

		public string Bezeichnung { get; set; }

		public string ZusatzBezeichnung { get; set; }

		public string Bemerkung { get; set; }

		public int Amount { get; set; }

		/// <summary>
		/// Subtracts every Probenahme whose State is not TRANSMITTED; e.g. Amount 5 with three
		/// Probenahmen, one of them TRANSMITTED, gives 5 − 2 = 3. A null list counts as zero, the
		/// result can go below zero, and a subclass may override it.
		/// </summary>
		public virtual int AmountOpen => Amount - (Probenahmen != null ? Probenahmen.Count(lmp => lmp.State != MutableState.TRANSMITTED) : 0);

		public ProbenartenCatalogEntry Probenart { get; set; }

		public int ProbenumfangAnzahl { get; set; }

		public GebindeCatalogEntry ProbenumfangGebinde { get; set; }

		public double ProbenumfangMenge { get; set; }

		public EinheitenCatalogEntry ProbenumfangEinheit { get; set; }

		public DateTime? EntnahmeZeitraumVon { get; set; }

		public DateTime? EntnahmeZeitraumBis { get; set; }

		public DateTime? AnlieferZeitraumVon { get; set; }

		public DateTime? AnlieferZeitraumBis { get; set; }

		/// <summary>
		/// The periods as the position list shows them, "von – bis" in short dates, e.g.
		/// "01.03.2026 – 31.03.2026"; a missing date leaves its side empty, no date at all gives "".
		/// </summary>
		public string EntnahmeZeitraum => FormatZeitraum(EntnahmeZeitraumVon, EntnahmeZeitraumBis);

		public string AnlieferZeitraum => FormatZeitraum(AnlieferZeitraumVon, AnlieferZeitraumBis);

		/// <summary>
		/// The :d format uses the current culture's short date, and a null side interpolates as
		/// empty text.
		/// </summary>
		private static string FormatZeitraum(DateTime? von, DateTime? bis) => von == null && bis == null ? "" : $"{von:d} – {bis:d}";

		public List<PSchwerpunkteCatalogEntry> Schwerpunkte { get; set; }

		public List<BetriebsartenCatalogEntry> PreferedBetriebsarten { get; set; }

		public string LaborAdvKennung { get; set; }

		public string LaborBezeichnung { get; set; }

        public string UntersuchendesLaborAdvKennung { get; set; }

        public string UntersuchendesLaborBezeichnung { get; set; }

		public AnlieferOrteCatalogEntry AnlieferOrt { get; set; }

		public string LaborBearbeiter { get; set; }


		public string LaborAZGZ { get; set; }



		public IList<Betrieb> Betriebe { get; set; }

		public IList<ProbenahmeBase> Probenahmen { get; set; }

		public string Ueberwacher { get; set; }

		public bool IsEigener { get; set; }
	}
}
