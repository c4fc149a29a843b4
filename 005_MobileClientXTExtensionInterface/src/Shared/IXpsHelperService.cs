using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Sys;
using PdfSharp.Pdf;

namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// Barcodes drawn as vectors in the XPS instead of as bitmaps.
    /// </summary>
    public enum VectorBarcodeType
    {
        vbtCode128,
        vbtQrCode,
        vbtCode39
    };

    public interface IXpsHelperService
    {
        /// <summary>
        /// Creates XPS (Vector-PDF) from list of visuals
        /// Each visual in list will be rendered into document page
        /// Visual size will set PageLayout size
        /// </summary>
        /// <param name="visuals">List of visuals to render</param>
        /// <param name="vectorBarcodes">Optional vector barcode placements (if null, no vector barcodes will be inserted)</param>
        /// <returns>byte array containing created binary XPS</returns>
        byte[] CreateXpsBinaryFromVisuals(IList<Visual> visuals, VectorBarcodePlacements vectorBarcodes = null);

        /// <summary>
        /// Creates PDF from binary XPS and saves to file
        /// </summary>
        /// <param name="data">byte array containing binary XPS</param>
        /// <param name="targetFilename">target filename</param>
        /// <returns>true if PDF file created successfully, otherwise false</returns>
        bool ConvertXpsToPdf(byte[] data, string targetFilename, Action<PdfPage> pdfPagePostProcessing, string title = null);

        /// <summary>
        /// Creates PDF from binary XPS and pushes to stream
        /// </summary>
        /// <param name="data">byte array containing binary XPS</param>
        /// <param name="targetStream">target stream</param>
        /// <returns>true if PDF file created successfully, otherwise false</returns>
        bool ConvertXpsToPdf(byte[] data, System.IO.Stream targetStream, Action<PdfPage> pdfPagePostProcessing, string title = null, bool a5Etikett = false);

        /// <summary>
        /// Creates a DocumentSequence from XPS
        /// </summary>
        /// <param name="data">byte array containing binary XPS</param>
        /// <returns>List of created visuals</returns>
        object ConvertBinaryXpsToDocumentSequence(byte[] data);

        /// <summary>
        /// Creates a StreamContainer (zipped, attachable) from XPS
        /// </summary>
        /// <param name="data">byte array containing binary XPS</param>
        /// <param name="name">name of the resulting doc</param>
        /// <param name="title">title of the resulting doc</param>
        StreamContainer CreateAndCompressPDFDocument(byte[] data, string name, string title = null);

        /// <summary>
        /// Erzeugt eine PDF aus einer BitmapSource
        /// </summary>
        /// <param name="page">PdfPage in der der Stempel gedruckt werden soll</param>
        /// <param name="bmpSource">BitmapSource aus BarCode erzeugen</param>
        /// <param name="x">Break point Koordinate</param>
        /// <param name="y">Break point Koordinate</param>
        /// <param name="width">Bildbreite</param>
        /// <param name="height">Bildhöhe</param>
        void DrawImageToPdf(PdfPage page, BitmapSource bmpSource, double x, double y, double width, double height);
    }
}
