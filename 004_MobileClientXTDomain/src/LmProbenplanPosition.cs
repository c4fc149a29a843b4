/*
 * Holds one position of an LM sample plan: a preferred product type, alternative product types,
 * examination goals and an internal remark. The constructor creates both lists empty, and the sort
 * helper picks one product type from them, preferring the preferred entry.
 */
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// Probenplan - Position fuer LM-Untersuchungsstatistik
    /// </summary>
    public class LmProbenplanPosition
        : ProbenplanPositionBase
    {
        public LmProbenplanPosition()
		{
            AlternativeProduktarten = new List<ProduktartenCatalogEntry>();
            UntersuchungsZiele = new List<UntersuchungsZieleCatalogEntry>();
        }
        /// <summary>
        /// Bevorzuge Produktart
        /// </summary>
        public ProduktartenCatalogEntry PreferedProduktart { get; set; }

        /// <summary>
        /// ev. weiter Produktarten
        /// </summary>
        public List<ProduktartenCatalogEntry> AlternativeProduktarten { get; set; }

        /// <summary>
        /// only helper
        /// </summary>
        public ProduktartenCatalogEntry ProduktartAggregatedSortHelper
        {
            get
            {
                // A preferred entry whose Code is null or empty counts as absent, so the first
                // alternative is used. With no alternatives the result is null, and a null
                // AlternativeProduktarten list would make this getter throw.
                if (PreferedProduktart != null && !string.IsNullOrEmpty(PreferedProduktart.Code))
                {
                    return PreferedProduktart;
                }

                return AlternativeProduktarten.Count > 0 ? AlternativeProduktarten[0] : null;
            }
        }

        /// <summary>
        /// Untersuchungsziele
        /// </summary>
        public List<UntersuchungsZieleCatalogEntry> UntersuchungsZiele { get; set; }

        /// <summary>
        /// interne Bemerkung
        /// </summary>
        public string BemerkungIntern { get; set; }
    }
}
