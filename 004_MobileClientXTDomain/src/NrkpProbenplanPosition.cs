using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// NRKP Probenplan-Position
    /// </summary>
    public class NrkpProbenplanPosition
        : ProbenplanPositionBase
    {
        /// <summary>
        /// CC of NrkpProbenplanPosition
        /// </summary>
        public NrkpProbenplanPosition()
        {
            // All three lists start empty so callers can add without null checks.
            Stoffgruppen = new List<StoffgruppeCatalogEntry>();
            UntersuchungsZiele = new List<UntersuchungsZieleCatalogEntry>();
            Materialien = new List<NrkpMaterial>();
        }
        /// <summary>
        /// Tierart
        /// </summary>
        public NrkpTierartCatalogEntry Tierart { get; set; }

        /// <summary>
        /// Material
        /// </summary>
        public List<NrkpMaterial> Materialien { get; set; }

        /// <summary>
        /// Probenahme-Ort
        /// </summary>
        public ProbenahmeOrtCatalogEntry ProbenahmeOrt { get; set; }

        /// <summary>
        /// Erlaubte Stoffgruppen
        /// </summary>
        public List<StoffgruppeCatalogEntry> Stoffgruppen { get; set; }


        /// <summary>
        /// Erlaubte Untersuchungsziele
        /// </summary>
        public List<UntersuchungsZieleCatalogEntry> UntersuchungsZiele { get; set; }

        /// <summary>
        /// abbildung mit array/string
        /// </summary>
        /// <returns></returns>
        public List<NrkpPSchwerpunkteCatalogEntry> GetSchwerpunkte()
        {
            // Every entry in Schwerpunkte must be an NrkpPSchwerpunkteCatalogEntry, or the cast
            // throws.
            return Schwerpunkte.Cast<NrkpPSchwerpunkteCatalogEntry>().ToList();
        }
    }
}
