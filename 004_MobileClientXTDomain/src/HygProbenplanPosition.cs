/*
 * Hygiene plan position that lists materials and examination goals. Its open amount can count
 * partial samples instead of whole samples.
 */
using MobileClientXT.Domain.Catalogs;
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain
{
    public class HygProbenplanPosition : ProbenplanPositionBase
    {

        #region Constructors

        public HygProbenplanPosition()
        {
            Materialien = new List<HygMaterial>();
            UntersuchungsZiele = new List<UntersuchungsZieleCatalogEntry>();
        }

        #endregion Constructors

        #region Properties

        public List<HygMaterial> Materialien { get; set; }

        public List<UntersuchungsZieleCatalogEntry> UntersuchungsZiele { get; set; }

        /// <summary>
        /// Throws InvalidCastException if any focus entry is of another type.
        /// </summary>
        public List<HygPSchwerpunkteCatalogEntry> GetSchwerpunkte()
        {
            var list = Schwerpunkte.Cast<HygPSchwerpunkteCatalogEntry>();
            return list.ToList();
        }

        public override int AmountOpen
        {
            get
            {
                if (IsCountTeilproben)
                {
                    if (Probenahmen == null || Probenahmen.Count == 0)
                        return Amount;

                    // Subtracts the partial samples of every sample not yet transmitted. For
                    // example, Amount 10 with open samples holding 3 and 2 parts gives 5.
                    // Transmitted samples, non-hygiene samples and samples without a part list are
                    // skipped.
                    return Amount - Probenahmen
                        .Where(lmp => lmp.State != MutableState.TRANSMITTED)
                        .OfType<HygProbenahme>()
                        .Where(hygprobenahme => hygprobenahme.Teilprobenahmen != null)
                        .Sum(hygprobenahme => hygprobenahme.Teilprobenahmen.Count);
                }
                else
                    return base.AmountOpen;
            }
        }

        /// <summary>
        /// When false, AmountOpen uses the base class count.
        /// </summary>
        public bool IsCountTeilproben { get; set; }

        #endregion Properties
    }
}
