/*
 * Prints attached documents by turning each one into a PDF, joining them, and sending the result
 * to a printer the user picks in a dialog. PrintDocuments gathers one PDF stream per document,
 * converting XPS content and using PDF content directly. It merges the streams with PdfSharp,
 * writes the bytes to a cache file and loads that file with PdfiumViewer. OpenPrinterSelection
 * then shows the dialog with a live preview. The dialog's commands, its PropertyChanged handler
 * and PreviewDocument all share the view model, the current document and page, and the cached page
 * geometry, so OpenPrinterSelection must set these before anything else reads them. The driver's
 * own settings dialog is opened through native winspool and kernel32 calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Waf.Applications;
using System.Waf.Foundation;
using System.Windows.Media.Imaging;

using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services.Preview.Helper;

using NLog;

using PdfiumViewer;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;



namespace MobileClientXT.Presentation.Services
{
    [Export(typeof(IDocumentPrinterService))]
    public class DocumentPrinterService : IDocumentPrinterService
    {
        /// <summary>
        /// Holds the Pdfium print mode and the scale factor taken from the dialog. The scale is a
        /// fraction here, not the percentage the dialog shows.
        /// </summary>
        internal class PrinterServiceSettings
        {
            public PrinterServiceSettings(PdfPrintMode pdfPrintMode, float printScale)
            {
                PdfPrintMode = pdfPrintMode;
                PrintScale = printScale;
            }

            public PdfPrintMode PdfPrintMode { get; set; }
            public float PrintScale { get; set; }
        }

        #region Fields

        /// <summary>
        /// a logger instance
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These are Win32 DocumentProperties mode flags. Combined, they pass the current DEVMODE
        /// in, show the driver dialog and return the edited DEVMODE.
        /// </summary>
        private const int DM_PROMPT = 4;
        private const int DM_OUT_BUFFER = 2;
        private const int DM_IN_BUFFER = 8;

        private readonly IXpsHelperService xpsHelperService;
        private readonly IConfigurationService configurationService;
        private readonly IShellView shellWindow;
        private readonly IViewFactoryService viewFactoryService;
        private readonly I18N i18N;
        private readonly IMessageWindowService messageWindowService;

        /// <summary>
        /// State for one printer selection dialog. OpenPrinterSelection replaces it each time, and
        /// the page commands, the property handler and PreviewDocument all read it.
        /// </summary>
        private PrinterSelectionViewModel printerSelectionViewModel;
        /// <summary>
        /// Maps each installed printer's name to the PrinterSettings object that is edited and
        /// finally printed with.
        /// </summary>
        private Dictionary<string, PrinterSettings> printerSettingsList;
        private PdfiumViewer.PdfDocument currentPdfDocument;
        private int currentPage;
        /// <summary>
        /// Page bounds and printable area of the selected printer, in hundredths of an inch.
        /// ReadPrinterSettings caches them and PreviewDocument uses them.
        /// </summary>
        private Rectangle currentPageBounds;
        private RectangleF currentPrintableArea;

        #endregion



        [DllImport("kernel32.dll")]
        static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        static extern bool GlobalUnlock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        static extern bool GlobalFree(IntPtr hMem);

        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        [ImportingConstructor]
        public DocumentPrinterService(IXpsHelperService xpsHelperService, IConfigurationService configurationService, IViewFactoryService viewFactoryService, IShellView shellWindow, IMessageWindowService messageWindowService)
        {
            this.xpsHelperService = xpsHelperService;
            this.configurationService = configurationService;
            this.shellWindow = shellWindow;
            this.viewFactoryService = viewFactoryService;
            this.messageWindowService = messageWindowService;

            i18N = new I18N("Client:Presentation.Views.PrinterSelectionWindowRes");
        }



        public void PrintDocument(AttachedDocument document, int numberOfCopies = 1)
        {
            if (document == null)
                return;

            PrintDocuments(new List<AttachedDocument> { document }, numberOfCopies);
        }

        /// <summary>
        /// An empty or null sequence does nothing. If no document yields a PDF stream, the user
        /// sees a compilation error message instead of the dialog.
        /// </summary>
        public void PrintDocuments(IEnumerable<AttachedDocument> documents, int numberOfCopies = 1)
        {
            if (documents == null || !documents.Any())
                return;

            List<MemoryStream> pdfDocumentStreams = new List<MemoryStream>();

            foreach (var doc in documents)
            {
                // An XPS instance goes through the XPS-to-PDF conversion, and orders
                // are passed a separate flag. A PDF instance is only used when no XPS
                // instance exists. Documents with neither are logged and skipped.
                if (doc.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfXPS) != null)
                {
                    // The conversion needs the concrete XpsHelperService, so the injected
                    // interface is cast to it.
                    var ms = new MemoryStream();
                    ((XpsHelperService)xpsHelperService).ConvertXpsToPdf(doc.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfXPS).GetContent(), ms, null, null, doc.Class == AttachedDocumentClass.Order);
                    pdfDocumentStreams.Add(ms);
                    continue;
                }

                // there is an original pdf document
                if (doc.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfPDF) != null)
                {
                    pdfDocumentStreams.Add(FirstDocInstanceToMemoryStream(doc, AttachedDocumentFormat.adfPDF));
                    continue;
                }


                // no pdf version available
                var instanceTypes = "";
                // The instance list is only used to make the error log show which formats the
                // document did have.
                if (doc.Instances != null)
                    instanceTypes = string.Join(", ", doc.Instances.Select(inst => inst.Id + " - " + inst.Format));
                logger.Error("Document {0} with id {1} contains no printable documents (instance types: {2})!", doc.Name, doc.Id, instanceTypes);
            }

            // A single stream is used as is. Two or more are merged, and the merge returns null if
            // any stream cannot be opened.
            var singleDocumentStream = pdfDocumentStreams.Count > 1 ? ConcatPdfDocuments(pdfDocumentStreams) : pdfDocumentStreams.FirstOrDefault();

            if (singleDocumentStream != null)
            {
                // Pdfium loads the PDF from a file, so the merged bytes are first cached on disk.
                // ToArray copies the whole buffer no matter where the stream is positioned.
                var filename = CommonUtils.CacheByteArrayAsFile(CommonUtils.GetDocumentCacheDirectory(true), singleDocumentStream.ToArray());
                var pdfDoc = PdfiumViewer.PdfDocument.Load(filename);
                // The merged document is what the dialog previews and pages through, even when
                // printing later goes document by document.
                var printerSettings = OpenPrinterSelection((short)numberOfCopies, pdfDoc);

                if (printerSettings != null)
                {
                    var printerServiceSettings = GetPrinterServiceSettings();
                    // With a non-default duplex setting and several source documents, each
                    // document is loaded from its own cached file and sent as a separate print
                    // job. Otherwise the merged document is printed once.
                    if (printerSettings.Duplex != Duplex.Default && pdfDocumentStreams.Count > 1)
                    {
                        foreach (var ms in pdfDocumentStreams)
                        {
                            var fName = CommonUtils.CacheByteArrayAsFile(CommonUtils.GetDocumentCacheDirectory(true), ms.ToArray());
                            var pd = PdfiumViewer.PdfDocument.Load(fName);
                            PrintPdf(pd, printerSettings, printerServiceSettings.PdfPrintMode, printerServiceSettings.PrintScale);
                        }
                    }
                    else
                    {
                        PrintPdf(pdfDoc, printerSettings, printerServiceSettings.PdfPrintMode, printerServiceSettings.PrintScale);
                    }
                }
                pdfDoc.Dispose();
            }
            else
            {
                messageWindowService.ShowErrorMessage(i18N.Loc("DocCompilationFailedCaption"), i18N.Loc("DocCompilationFailedText"));
            }
        }



        #region Private Methods

        /// <summary>
        /// Copies every page of every stream, in order, into a new PdfSharp document. Streams are
        /// opened in Import mode so their pages can be added to another document. If any stream
        /// fails to open, the method logs the error and returns null, and nothing is merged.
        /// </summary>
        private MemoryStream ConcatPdfDocuments(List<MemoryStream> pdfDocumentStreams)
        {
            var concatPdfDoc = new PdfSharp.Pdf.PdfDocument();

            foreach (var ms in pdfDocumentStreams)
            {
                PdfSharp.Pdf.PdfDocument sourcePdfDoc = null;

                try
                {
                    sourcePdfDoc = PdfService.OpenDocument(ms, PdfDocumentOpenMode.Import);
                }
                catch (Exception ex)
                {
                    logger.Error("Could not Open PDF Document");
                    logger.Error(ex);
                    return null;
                }

                var c = sourcePdfDoc.PageCount;
                for (var i = 0; i < c; i++)
                {
                    var page = sourcePdfDoc.Pages[i];
                    concatPdfDoc.AddPage(page);
                }
            }

            var outStream = new MemoryStream();
            // Passing false leaves the output stream open, so the caller can still read it with
            // ToArray.
            concatPdfDoc.Save(outStream, false);
            concatPdfDoc.Close();

            return outStream;
        }

        /// <summary>
        /// Returns null when the document has no instance in that format or its content is not
        /// available.
        /// </summary>
        private MemoryStream FirstDocInstanceToMemoryStream(AttachedDocument doc, AttachedDocumentFormat format)
        {
            var instance = doc.GetFirstDocumentInstanceWithFormat(format);
            if (instance != null && instance.IsContentAvailable())
                return new MemoryStream(instance.GetContent());

            return null;
        }

        /// <summary>
        /// Print errors are logged and shown to the user but not rethrown, so a failed job does not
        /// stop later jobs in the duplex loop.
        /// </summary>
        private void PrintPdf(PdfiumViewer.PdfDocument pdfDocument, PrinterSettings ps, PdfiumViewer.PdfPrintMode printMode, float scale)
        {
            var pdf = pdfDocument.CreatePrintDocument(printMode, scale) as PdfiumViewer.PdfPrintDocument;
            pdf.PrinterSettings = ps;
            try
            {
                pdf.Print();
            }
            catch (Exception ex)
            {
                logger.Error("Printing to printer : {0} faild!", printerSelectionViewModel.SelectedPrinter);
                logger.Error(ex);
                messageWindowService.ShowErrorMessage(i18N.Loc("PrintFailedCaption"), i18N.Loc("PrintFailedMessage", printerSelectionViewModel.SelectedPrinter));
            }
        }


        /// <summary>
        /// Shows the printer selection dialog for the given document. It returns the chosen
        /// printer's settings with the dialog's copies, collation and page range applied, or null
        /// if the user cancels.
        /// </summary>
        private PrinterSettings OpenPrinterSelection(short numberOfCopies, PdfiumViewer.PdfDocument pdfDocument)
        {
            // These must be set before the commands and the handler below can run, because both
            // read the current document and page.
            currentPdfDocument = pdfDocument;
            currentPage = 0;

            printerSelectionViewModel = viewFactoryService.CreateViewWithViewModel<PrinterSelectionViewModel>();
            printerSelectionViewModel.PropertyChanged += PrinterSelectionViewModelOnPropertyChanged;
            // currentPage is zero-based and FromPage and ToPage are one-based. With a range up to
            // page 5, the command stops at index 4, because at that point 4 + 1 < 5 is false.
            // Without a range it stops at the document's last index.
            printerSelectionViewModel.NextPageCommand = new DelegateCommand(() =>
            {
                if (printerSelectionViewModel.IsPageRange)
                {
                    if (currentPage + 1 < printerSelectionViewModel.ToPage)
                        currentPage++;
                }
                else
                {
                    if (currentPage < (currentPdfDocument.PageCount - 1))
                        currentPage++;
                }
                PreviewDocument();
            });
            printerSelectionViewModel.PrevPageCommand = new DelegateCommand(() =>
            {
                if (printerSelectionViewModel.IsPageRange)
                {
                    // In a range starting at page 3, the lowest reachable index is 2.
                    if (currentPage > printerSelectionViewModel.FromPage - 1)
                        currentPage--;
                }
                else
                {
                    if (currentPage > 0)
                        currentPage--;
                }
                PreviewDocument();
            });

            printerSettingsList = new Dictionary<string, PrinterSettings>();
            var exportProgramNames = new List<string>();
            var printerList = PrinterSettings.InstalledPrinters;
            string defaultPrinter = null;
            // Each installed printer gets its own PrinterSettings. The system default printer is
            // remembered so it can be preselected.
            foreach (var program in printerList)
            {
                var programName = program as string;
                if (programName != null)
                {
                    var ps = new PrinterSettings { PrinterName = programName };
                    if (ps.IsDefaultPrinter)
                        defaultPrinter = programName;
                    printerSettingsList.Add(programName, ps);
                    exportProgramNames.Add(programName);

                }
            }

            printerSelectionViewModel.Printers = exportProgramNames.Select(pn => new SelectedPrinterViewType { Name = pn }).ToList();
            // Because the handler is attached above, setting SelectedPrinter here runs
            // ReadPrinterSettings and a first preview when the view model raises the change. The
            // first printer is the fallback when there is no default.
            printerSelectionViewModel.SelectedPrinter = printerSelectionViewModel.Printers.FirstOrDefault(prt => prt.Name == defaultPrinter) ?? printerSelectionViewModel.Printers.FirstOrDefault();

            // This comes after the printer is selected, so the caller's copy count replaces the
            // printer's Copies value that ReadPrinterSettings put into the view model.
            printerSelectionViewModel.NumberOfCopies = numberOfCopies;
            printerSelectionViewModel.FromPage = 1;
            printerSelectionViewModel.ToPage = currentPdfDocument.PageCount;
            printerSelectionViewModel.MaxPages = currentPdfDocument.PageCount;
            printerSelectionViewModel.PrintScale = configurationService.GetUserSettings().PrintScale;
            // The user settings store the print mode as an integer: 1 means default size, 2 means
            // user-defined scale, and anything else means the remaining option, which
            // GetPrinterServiceSettings maps to Shrink.
            printerSelectionViewModel.IsDefaultSize = configurationService.GetUserSettings().PdfPrintMode == 1;
            printerSelectionViewModel.IsUserDefinedSize = configurationService.GetUserSettings().PdfPrintMode == 2;
            printerSelectionViewModel.OpenPrinterSettingsCommand = new DelegateCommand(OpenPrinterSettings);

            // Scale and mode are saved back to the user settings whether the dialog is confirmed
            // or cancelled.
            var result = printerSelectionViewModel.ShowDialog(shellWindow);
            configurationService.GetUserSettings().PrintScale = printerSelectionViewModel.PrintScale;
            configurationService.GetUserSettings().PdfPrintMode = printerSelectionViewModel.IsDefaultSize ? 1 : (printerSelectionViewModel.IsUserDefinedSize ? 2 : 0);
            configurationService.StoreUserSettings();
            if (result.HasValue && result.Value)
            {
                var printerSettings = GetPrinterSettingsByPrinterName(printerSelectionViewModel.SelectedPrinter.Name);
                //notice: this needs to be set after the printer drivers settings were edited!
                SetPrinterSettingsFromViewModel(printerSettings);
                return printerSettings;
            }
            printerSelectionViewModel.PropertyChanged -= PrinterSelectionViewModelOnPropertyChanged;
            return null;
        }

        /// <summary>
        /// Keeps the preview in step with the dialog. A new printer reloads its geometry, size and
        /// scale changes redraw the page, and range changes also move the shown page.
        /// </summary>
        private void PrinterSelectionViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "SelectedPrinter")
            {
                ReadPrinterSettings();
                PreviewDocument();
            }
            else
            if (propertyChangedEventArgs.PropertyName == "PrintScale"
                || propertyChangedEventArgs.PropertyName == "IsUserDefinedSize"
                || propertyChangedEventArgs.PropertyName == "IsAutoAdjustSize"
                || propertyChangedEventArgs.PropertyName == "IsDefaultSize")
            {
                PreviewDocument();
            }
            else
            if (propertyChangedEventArgs.PropertyName == "IsPageRange"
                || propertyChangedEventArgs.PropertyName == "FromPage"
                || propertyChangedEventArgs.PropertyName == "ToPage")
            {

                if (printerSelectionViewModel.IsPageRange)
                {
                    // Jumps to the first page of the range, converted to a zero-based index. A
                    // FromPage of 0 or less is clamped to index 0.
                    currentPage = printerSelectionViewModel.FromPage - 1 < 0 ? 0 : printerSelectionViewModel.FromPage - 1;
                }
                else
                {
                    currentPage = 0;
                }
                PreviewDocument();
            }
        }

        /// <summary>
        /// Loads the selected printer's page bounds, printable area, copies and collation. If the
        /// printer cannot be read, it is marked as having errors and deselected. PreviewDocument
        /// then returns early, because no printer is selected.
        /// </summary>
        private void ReadPrinterSettings()
        {
            if (printerSelectionViewModel.SelectedPrinter == null)
                return;

            try
            {
                var printerSettings = GetPrinterSettingsByPrinterName(printerSelectionViewModel.SelectedPrinter.Name);
                currentPageBounds = printerSettings.DefaultPageSettings.Bounds;
                currentPrintableArea = printerSettings.DefaultPageSettings.PrintableArea;
                printerSelectionViewModel.NumberOfCopies = printerSettings.Copies;
                printerSelectionViewModel.IsCollate = printerSettings.Collate;
                printerSelectionViewModel.SelectedPrinter.HasErrors = false;
            }
            catch (Exception ex)
            {
                logger.Error("Could not read printer settings. Selected printer is: {0}", printerSelectionViewModel.SelectedPrinter);
                logger.Error(ex);
                if (printerSelectionViewModel.SelectedPrinter != null)
                    printerSelectionViewModel.SelectedPrinter.HasErrors = true;

                printerSelectionViewModel.SelectedPrinter = null;
            }
        }

        /// <summary>
        /// Shrink is the default when neither the user-defined nor the default size option is
        /// chosen. The dialog's percentage becomes a fraction, so 85 becomes 0.85.
        /// </summary>
        private PrinterServiceSettings GetPrinterServiceSettings()
        {
            var printMode = PdfPrintMode.Shrink;
            if (printerSelectionViewModel.IsUserDefinedSize)
                printMode = PdfPrintMode.UserDefinedScale;
            else
            if (printerSelectionViewModel.IsDefaultSize)
                printMode = PdfPrintMode.DefaultScale;

            return new PrinterServiceSettings(printMode, printerSelectionViewModel.PrintScale / 100f);
        }

        /// <summary>
        /// Draws the current page as the selected printer would place it. The page fills a white
        /// sheet the size of the paper, and the area outside the printable region is tinted. The
        /// result is stored in the view model with a page label.
        /// </summary>
        private void PreviewDocument()
        {
            if (printerSelectionViewModel.SelectedPrinter == null)
                return;

            // preview bitmap
            Dpi logical = DpiHelper.GetCurrentDpi();

            System.Windows.Media.Imaging.BitmapSource previewImage = null;
            try
            {
                // A page wider than it is tall is treated as landscape. The paper bounds and
                // printable area are transposed so the preview sheet matches the page's
                // orientation.
                var drawRotated = currentPdfDocument.PageSizes[currentPage].Width > currentPdfDocument.PageSizes[currentPage].Height;
                var pageBounds = drawRotated ? new Rectangle(currentPageBounds.Y, currentPageBounds.X, currentPageBounds.Height, currentPageBounds.Width) : currentPageBounds;
                var printableArea = drawRotated ? new RectangleF(currentPrintableArea.Y, currentPrintableArea.X, currentPrintableArea.Height, currentPrintableArea.Width) : currentPrintableArea;
                // Bounds are in hundredths of an inch, and AdjustDpi turns them into pixels at
                // half the given DPI. A width of 850 at 96 DPI gives 8.5 × 96 × 0.5 = 408 pixels.
                var image = new Bitmap(AdjustDpi(logical.HorizontalDpi, pageBounds.Width), AdjustDpi(logical.VerticalDpi, pageBounds.Height));
                using (var g = Graphics.FromImage(image))
                {
                    g.FillRectangle(Brushes.White, 0, 0, image.Width, image.Height);

                    // The same Pdfium method used when printing decides where the page lands, so
                    // the preview follows the chosen print mode and scale.
                    var rectangle = PdfPrintDocument.CalculatePrintRectangle(currentPdfDocument.PageSizes[currentPage]
                        , pageBounds
                        , printableArea
                        , GetPrinterServiceSettings().PdfPrintMode
                        , GetPrinterServiceSettings().PrintScale);

                    var destinationImg = new Rectangle(AdjustDpi(g.DpiX, rectangle.Left), AdjustDpi(g.DpiY, rectangle.Top), AdjustDpi(g.DpiX, rectangle.Width), AdjustDpi(g.DpiY, rectangle.Height));
                    var pageImage = currentPdfDocument.Render(currentPage, destinationImg.Width, destinationImg.Height, g.DpiX, g.DpiY, false);
                    g.DrawImage(pageImage, destinationImg.Left, destinationImg.Top, destinationImg.Width, destinationImg.Height);
                    pageImage.Dispose();

                    // These four fills cover the strips above, to the left of, below and to the
                    // right of the printable area.
                    var brush = new SolidBrush(System.Drawing.Color.FromArgb(255, 230, 160, 160));
                    g.FillRectangle(brush, 0, 0, image.Width, AdjustDpi(g.DpiY, printableArea.Top));
                    g.FillRectangle(brush, 0, 0, AdjustDpi(g.DpiX, printableArea.Left), image.Height);
                    g.FillRectangle(brush, 0, AdjustDpi(g.DpiY, printableArea.Bottom), image.Width, image.Height - AdjustDpi(g.DpiY, printableArea.Bottom));
                    g.FillRectangle(brush, AdjustDpi(g.DpiX, printableArea.Right), 0, image.Width - AdjustDpi(g.DpiX, printableArea.Right), image.Height);
                }
                previewImage = image.ToBitmapSource();
                // Freezing the bitmap makes it read-only, so WPF can use it from any thread.
                previewImage.Freeze();
            }
            catch (Exception ex)
            {
                logger.Error("Could not create print preview image. Selected printer is: {0}", printerSelectionViewModel.SelectedPrinter);
                logger.Error(ex);
            }
            // If rendering failed, this sets the preview to null and clears it.
            printerSelectionViewModel.PreviewImage = previewImage;

            if (printerSelectionViewModel.IsPageRange)
                printerSelectionViewModel.CurrentPageNumberText = i18N.Loc("PageNumberOf", currentPage - (printerSelectionViewModel.FromPage - 2), printerSelectionViewModel.ToPage - printerSelectionViewModel.FromPage + 1);
            else
                printerSelectionViewModel.CurrentPageNumberText = i18N.Loc("PageNumberOf", currentPage + 1, currentPdfDocument.PageCount);
        }

        /// <summary>
        /// Multiplies value / 100 by the second argument and by 0.5, then truncates to an integer.
        /// Callers pass a DPI first and a length in hundredths of an inch second, and the product
        /// is symmetric, so the order does not change the result.
        /// </summary>
        private static int AdjustDpi(double value, double dpi)
        {
            // seems to be a dpi/2 buck somewhere, so no choice but to fix it here
            const double resolutionKernel = 0.5d;
            return (int)((value / 100d) * dpi * resolutionKernel);
        }

        /// <summary>
        /// If neither option is set, PrintRange keeps whatever value the settings already had.
        /// </summary>
        private void SetPrinterSettingsFromViewModel(PrinterSettings current)
        {
            current.Collate = printerSelectionViewModel.IsCollate;
            current.Copies = printerSelectionViewModel.NumberOfCopies;
            current.FromPage = printerSelectionViewModel.FromPage;
            current.ToPage = printerSelectionViewModel.ToPage;
            if (printerSelectionViewModel.IsPrintAllPages)
                current.PrintRange = PrintRange.AllPages;
            if (printerSelectionViewModel.IsPageRange)
                current.PrintRange = PrintRange.SomePages;
        }

        /// <summary>
        /// Returns null for a name that was not in the installed printer list.
        /// </summary>
        private PrinterSettings GetPrinterSettingsByPrinterName(string printerName)
        {
            PrinterSettings printerSettings;
            printerSettingsList.TryGetValue(printerName, out printerSettings);
            return printerSettings;
        }

        /// <summary>
        /// Writes the dialog's values into the settings before opening the driver dialog, so the
        /// dialog starts from them. When the user confirms, the edited settings are read back and
        /// the preview is redrawn.
        /// </summary>
        private void OpenPrinterSettings()
        {
            if (printerSelectionViewModel != null && printerSelectionViewModel.SelectedPrinter != null)
            {
                var printerSettings = GetPrinterSettingsByPrinterName(printerSelectionViewModel.SelectedPrinter.Name);
                if (printerSettings != null && printerSettings.IsValid)
                {
                    SetPrinterSettingsFromViewModel(printerSettings);
                    if (EditPrinterSettings(printerSettings, printerSelectionViewModel.GetWindowHandle()) == System.Windows.Forms.DialogResult.OK)
                    {
                        ReadPrinterSettings();
                        PreviewDocument();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the printer driver's properties dialog on a copy of the settings' DEVMODE. The
        /// first DocumentProperties call, with mode 0, only returns the buffer size needed. The
        /// second call shows the dialog and fills that buffer. A return value of 1 means the user
        /// confirmed, and the new DEVMODE is then applied to both the printer settings and their
        /// default page settings.
        /// </summary>
        private System.Windows.Forms.DialogResult EditPrinterSettings(PrinterSettings printerSettings, IntPtr ownerHandle)
        {
            System.Windows.Forms.DialogResult retVal = System.Windows.Forms.DialogResult.Cancel;
            IntPtr hdevmode = printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);
            IntPtr pDevMode = GlobalLock(hdevmode);
            int sizeNeeded = DocumentProperties(ownerHandle, IntPtr.Zero, printerSettings.PrinterName, IntPtr.Zero, pDevMode, 0);
            IntPtr devModeData = Marshal.AllocHGlobal(sizeNeeded);
            int result = DocumentProperties(ownerHandle, IntPtr.Zero, printerSettings.PrinterName, devModeData, pDevMode, DM_IN_BUFFER | DM_PROMPT | DM_OUT_BUFFER);
            if (result == 1)
            {
                retVal = System.Windows.Forms.DialogResult.OK;
                printerSettings.SetHdevmode(devModeData);
                printerSettings.DefaultPageSettings.SetHdevmode(devModeData);
            }
            // The DEVMODE handle and the output buffer are freed whether the user confirmed or
            // cancelled.
            GlobalUnlock(hdevmode);
            GlobalFree(hdevmode);
            Marshal.FreeHGlobal(devModeData);
            return retVal;
        }


        #endregion
    }
}
