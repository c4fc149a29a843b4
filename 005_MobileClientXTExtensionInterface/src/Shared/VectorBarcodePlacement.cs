/*
 * Describes one barcode to draw: its data and type, its position and size as doubles, and the page
 * it belongs on.
 */
namespace MobileClientXT.ExtensionInterface.Shared
{
    public class VectorBarcodePlacement
    {
        public string BarcodeData { get; set; }
        public VectorBarcodeType VectorBarcodeType { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public int PageNumber { get; set; }
    }
}
