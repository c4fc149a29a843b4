using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// NRKP
    /// Dialog: Material
    /// </summary>
    public class NrkpMaterial
        : DomainType
    {
        /// <summary>
        /// Material
        /// </summary>
        public NrkpMaterialCatalogEntry Material { get; set; }

        /// <summary>
        /// Bemerkung
        /// </summary>
        public string Bemerkung { get; set; }

        /// <summary>
        /// Anzahl
        /// </summary>
        public double? Anzahl { get; set; }

        /// <summary>
        /// Gebinde
        /// </summary>
        public GebindeCatalogEntry Gebinde { get; set; }

        /// <summary>
        /// Ist Menge ca.?
        /// </summary>
        public bool? IsMengeCa { get; set; }

        /// <summary>
        /// Menge
        /// </summary>
        public double? Menge { get; set; }

        /// <summary>
        /// Met.EW
        /// </summary>
        public EinheitenCatalogEntry MengenEinheit { get; set; }
    }
}
