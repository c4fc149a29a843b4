/*
 * Associates a Key and a RechtsnormTextId with a KontrollPunkte catalog entry.
 */
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain.Rechtsnormen
{
    public class RechtsnormTextVerstoss : ExternalAssociatedDomainType
    {
        public string Key { get; set; }

        public KontrollPunkteCatalogEntry KontrollPunkt { get; set; }

        public string RechtsnormTextId { get; set; }
    }
}
