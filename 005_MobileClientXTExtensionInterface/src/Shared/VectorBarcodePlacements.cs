/*
 * Wraps an array of barcode placements for XML serialization under a Placements element.
 */
using System.Xml.Serialization;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public class VectorBarcodePlacements
    {
        [XmlArray("Placements")]
        public VectorBarcodePlacement[] Placements { get; set; }
    }
}
