/*
 * One hygiene material entry: a material and an animal-species catalog reference, an optional
 * count and a preset flag.
 */
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    #region HygMaterial

    public class HygMaterial : DomainType
    {
        #region Properties

        public HygMaterialCatalogEntry Material { get; set; }

        public HygTierartCatalogEntry Tierart { get; set; }

        public int? Anzahl { get; set; }
    
        public bool Vorbelegung { get; set; }

        #endregion Properties

    }

    #endregion

}
