// Plain stand-in for DevExpress XtraPrinting, written for this project: the barcode symbologies and their settings.
namespace DevExpress.XtraPrinting.BarCode
{
    public abstract class BarCodeGeneratorBase
    {
    }

    public enum Code128Charset
    {
        CharsetA
    }

    public class Code128Generator : BarCodeGeneratorBase
    {
        public Code128Charset CharacterSet { get; set; }
    }

    public enum QRCodeCompactionMode
    {
        Byte
    }

    public enum QRCodeErrorCorrectionLevel
    {
        Q
    }

    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        public QRCodeCompactionMode CompactionMode { get; set; }

        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; }
    }
}
