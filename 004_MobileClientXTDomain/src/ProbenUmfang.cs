using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// Probenumfang
    /// </summary>
    public class ProbenUmfang
        : DomainType
    {

        /// <summary>
        /// Menge
        /// </summary>
        public double Menge { get; set; }

        /// <summary>
        /// Anzahl
        /// </summary>
        public double Anzahl { get; set; }

        /// <summary>
        /// Gebinde
        /// </summary>
        public GebindeCatalogEntry Gebinde { get; set; }

        /// <summary>
        /// Einheit
        /// </summary>
        public EinheitenCatalogEntry Einheit { get; set; }

        /// <summary>
        /// Ist "Ca." angegeben?
        /// </summary>
        public bool IsMengeCa { get; set; }

        /// <summary>
        /// zusammengestellt
        /// </summary>
        public string Gesamt { get; set; }
    }
}
