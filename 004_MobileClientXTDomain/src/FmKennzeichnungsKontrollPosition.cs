/*
 * Adds feed data to a labelling-control position: catalog references, free-text fallbacks, batch
 * data, and typed views of the sample and assortment position stored in the base class.
 */
using System;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public class FmKennzeichnungsKontrollPosition : KennzeichnungsKontrollPositionBase
    {
        #region Properties

        public FuttermittelartCatalogEntry FuttermittelArt { get; set; }

        public LaenderCatalogEntry HerkunftsLand { get; set; }
      
        public HerstellerCatalogEntry Hersteller { get; set; }
        public string HerstellerCustomText { get; set; }

        public InverkehrbringerArtenCatalogEntry InverkehrbringerArt { get; set; }
        public string InverkehrbringerId { get; set; }
        public string InverkehrbringerCustomText { get; set; }

        public Double? Anzahl { get; set; }

        public string IdentPartie { get; set; }
        public string LiefernachweisNr { get; set; }
        public string Mhd { get; set; }

       
        public bool IsNichtProduktbegleitend { get; set;}

        /// <summary>
        /// Reads and writes the base Probenahme. The getter returns null when the stored sample is
        /// not an FmProbenahme.
        /// </summary>
        public FmProbenahme FmProbenahme
        {
            get { return Probenahme as FmProbenahme; }
            set { Probenahme = value; }
        }

        /// <summary>
        /// Works the same way for the base SortimentsPosition. It yields null for any other
        /// subtype.
        /// </summary>
        public FmSortimentsPosition FmSortimentsPosition
        {
            get { return SortimentsPosition as FmSortimentsPosition; }
            set { SortimentsPosition = value; }
        }
        #endregion Properties

    }
}
