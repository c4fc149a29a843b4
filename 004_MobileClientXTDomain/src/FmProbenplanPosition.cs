/*
 * Extends the shared plan position with feed categories and types plus
 * FmUntersuchungsAuftragsPosition entries; the constructor starts both lists empty so the sort
 * helper can read Count safely.
 */
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using System.Collections.Generic;

namespace MobileClientXT.Domain {
	public partial class FmProbenplanPosition : ProbenplanPositionBase {

		public FmProbenplanPosition() : base() {
			UntersuchungsAuftragsPositionen = new List<FmUntersuchungsAuftragsPosition>();
			FuttermittelArten = new List<FuttermittelartCatalogEntry>();
		}

		public BetriebsartKategorieCatalogEntry BetriebsartKategorie { get; set; }

		public FuttermittelartKategorieCatalogEntry FuttermittelartKategorie { get; set; }

		public List<FuttermittelartCatalogEntry> FuttermittelArten { get; set; }

		/// <summary>
		/// Prefers the Kategorie when it has a non-empty Code, else the first FuttermittelArten
		/// entry, else null; e.g. a Kategorie with Code "" and two Arten gives Arten[0].
		/// </summary>
		public CommonCatalogEntry FuttermittelartAggregatedSortHelper => FuttermittelartKategorie != null && !string.IsNullOrEmpty(FuttermittelartKategorie.Code)
				? (CommonCatalogEntry)FuttermittelartKategorie
				: FuttermittelArten.Count > 0 ? FuttermittelArten[0] : null;

		public List<FmUntersuchungsAuftragsPosition> UntersuchungsAuftragsPositionen { get; set; }
	}
}
