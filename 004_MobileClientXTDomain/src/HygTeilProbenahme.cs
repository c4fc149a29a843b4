using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// In der Fleischhygiene ist eine tabellarische Mehrfacheingabe von probe-ähnlichen Datenmengen notwendig --> 
    /// Es wird je Teilprobe eine gleichbedeutende Probe in der Datenbank erzeugt.
    /// </summary>
    public class HygTeilProbenahme : DomainType
    {
        #region Properties

        /// <summary>
        /// Nullable, so a row can exist before it has a number.
        /// </summary>
        public int? Nummer { get; set; }

        public HygMaterialCatalogEntry Material { get; set; }

        public BetriebsAbteilung Abteilung { get; set; }

        public string EntnahmeOrt { get; set; }

        public HygTierartCatalogEntry Tierart { get; set; }

        #endregion Properties
    }
}
