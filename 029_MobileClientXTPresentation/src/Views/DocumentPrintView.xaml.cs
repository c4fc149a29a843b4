/*
 * Shows a document either in a PDF panel or in a document viewer, and
 * `ViewModel.IsPdfPanelVisible` decides which one each zoom, fit and scroll call acts on. Every
 * zoom change writes the resulting `ZoomLevel` back to the view model, and each load re-applies
 * that stored level. When the view is loaded, it scales the PDF panel against the user's UI scale
 * factor and enables touch panning. It then loads the PDF or report buffer if the view model asks
 * for it and restores the last vertical offset set through `SetVerticalOffset`. The load methods
 * do nothing until the view is loaded, so the document reaches the panel through the view model
 * buffers at load time.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services.Preview;
using MobileClientXT.Presentation.Services.PdfPreview;
using MobileClientXT.Presentation.Services.Reporting;
using MobileClientXT.UI.Shared;
using PdfiumViewer;

namespace MobileClientXT.Presentation.Views {
    /// <summary>
    /// Interaction logic for DocumentPrintView.xaml
    /// </summary>
    public partial class DocumentPrintView : IDocumentPrintView, IZoomableView {
        #region Fields

        private readonly IConfigurationService configurationService;
        /// <summary>
        /// Changed only by `SetVerticalOffset`, not by user scrolling, and restored when the view
        /// is loaded; it starts at 0.
        /// </summary>
        private double verticalOffset = 0;
        
        #endregion

        #region Constructors
        public DocumentPrintView(IConfigurationService configurationService) {
            InitializeComponent();
            this.configurationService = configurationService;
            // Registers this view as the target of the zoom control's commands.
            ZoomControlView.ZoomableView = this;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null when the DataContext is of another type, and the members below dereference it
        /// without a check.
        /// </summary>
        private DocumentPrintViewModel ViewModel => DataContext as DocumentPrintViewModel;
        #endregion

        #region Methods

        public void ZoomIn() {
            if (ViewModel.IsPdfPanelVisible)
                this.myPdfPanel.ZoomIn();
            else
                docViewer.IncreaseZoom();
            // Step zooming marks the level as `standard`. A later `SetZoomLevel` with that value
            // then falls to `default` and keeps the current zoom.
            ViewModel.DocumentZoomLevel = ZoomLevel.standard;
        }

        public void ZoomOut() {
            if(ViewModel.IsPdfPanelVisible)
                this.myPdfPanel.ZoomOut();
            else docViewer.DecreaseZoom();
            ViewModel.DocumentZoomLevel = ZoomLevel.standard;
        }

        /// <summary>
        /// A scale of 1.0 means original size. The document viewer takes percent, so 1.5 becomes
        /// 150.
        /// </summary>
        public void SetZoom(double scale) {
            if (ViewModel.IsPdfPanelVisible) 
                this.myPdfPanel.Zoom(scale);
            else 
                docViewer.Zoom = 100 * scale;

            // Scrolls the active viewer to the fixed offset 105 and stores it.
            SetVerticalOffset(105);
            // Only exactly 1.0 counts as `original`; any other scale is `standard`.
            ViewModel.DocumentZoomLevel = (scale == 1.0) ? ZoomLevel.original : ZoomLevel.standard;
        }

        public void SetZoomLevel(ZoomLevel zoom) {
            switch (zoom) {
                // `standard` and any unlisted value end here, leaving the zoom unchanged.
                default:
                    break;
                case ZoomLevel.original:
                    SetZoom(1);
                    break;
                case ZoomLevel.fitWidth:
                    FitWidthToPresenter();
                    break;
                case ZoomLevel.fitSize:
                    FitSizeToPresenter();
                    break;
            }
        }
        public void Zoom(double scale) {
            // Acts only on the document viewer and scales relative to its current zoom, so 120
            // with a scale of 0.5 gives 60.
            docViewer.Zoom = docViewer.Zoom * scale;

            SetVerticalOffset(105);
            ViewModel.DocumentZoomLevel = (scale == 1.0) ? ZoomLevel.original : ZoomLevel.standard;
        }

        public void FitWidthToPresenter() {
            if (ViewModel.IsPdfPanelVisible)
                this.myPdfPanel.ZoomToWidth();
            else
                docViewer.FitToWidth();
            ViewModel.DocumentZoomLevel = ZoomLevel.fitWidth;
        }

        public void FitSizeToPresenter() {
            if (ViewModel.IsPdfPanelVisible)
                this.myPdfPanel.ZoomToHeight();
            else
                docViewer.FitToMaxPagesAcross();
            ViewModel.DocumentZoomLevel = ZoomLevel.fitSize;
        }

        /// <summary>
        /// The offset is stored even when the PDF panel has no scroll viewer and nothing scrolls.
        /// </summary>
        public void SetVerticalOffset(double offset) {
            if (ViewModel.IsPdfPanelVisible) {
                if (myPdfPanel.ScrollViewer != null)
                    myPdfPanel.ScrollViewer.ScrollToVerticalOffset(offset);
            }
            else {
                docViewer.VerticalOffset = offset;
            }
            this.verticalOffset = offset;

        }
        public void SetActionButtonMenuVisibility(bool isVisible) {
            actionButtonMenu.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void LoadXtraReportPreview(byte[] xtraReportFormatDocument) {
            // Before load this does nothing; `DocumentPrintView_OnLoaded` loads the buffer later.
            if (IsLoaded) {
                this.myPdfPanel.PreviewImageProvider = new XtraReportPreviewImageProvider(true);
                this.myPdfPanel.Open(new MemorySource(xtraReportFormatDocument));
                // Removing the handler before adding it keeps repeated loads from subscribing
                // twice.
                this.myPdfPanel.ScrollViewer.ScrollChanged -= ScrollViewerOnScrollChanged;
                this.myPdfPanel.ScrollViewer.ScrollChanged += ScrollViewerOnScrollChanged;
                var scrollViewer = myPdfPanel.ScrollViewer;
                if (scrollViewer != null)
                    TabletHelper.SetPanning(scrollViewer, PanningMode.Both, 1, 2);

                // Re-applies the stored level, so `fitWidth`, `fitSize` or `original` carries over
                // to the new document.
                SetZoomLevel(ViewModel.DocumentZoomLevel);
            }
        }
        
        public void LoadPdf(byte[] pdfDocument) {
            if (IsLoaded) {
                // Writes the bytes to a cache file so that PdfiumViewer can load the PDF from a
                // path.
                var pdfFile = CommonUtils.CacheByteArrayAsFile(CommonUtils.GetDocumentCacheDirectory(true), pdfDocument);              
                var pdfDoc = PdfDocument.Load(pdfFile);
                this.myPdfPanel.PreviewImageProvider = new PdfImageProvider(pdfDoc, false);
                this.myPdfPanel.Open(new PdfDocumentSource());
                this.myPdfPanel.Zoom(1.4);
                this.myPdfPanel.ScrollViewer.ScrollChanged -= ScrollViewerOnScrollChanged;
                this.myPdfPanel.ScrollViewer.ScrollChanged += ScrollViewerOnScrollChanged;
                var scrollViewer = myPdfPanel.ScrollViewer;
                if (scrollViewer != null)
                    TabletHelper.SetPanning(scrollViewer, PanningMode.Both, 1, 2);

                SetZoomLevel(ViewModel.DocumentZoomLevel);
            }
        }

        public void DisposeDocument() {
            // Only a PDF image provider is disposed; a report preview provider is left as it is.
            PdfImageProvider previewImageProvider = this.myPdfPanel.PreviewImageProvider as PdfImageProvider;
            previewImageProvider?.Dispose();
        }

        private void ScrollViewerOnScrollChanged(object sender, ScrollChangedEventArgs scrollChangedEventArgs) {
            // Passes the new vertical offset to the callback, if one is set.
            this.ScrollPosChangedAction?.Invoke(scrollChangedEventArgs.VerticalOffset);
        }

        public Action<double> ScrollPosChangedAction { get; set; }

        private void DocumentPrintView_OnLoaded(object sender, RoutedEventArgs e) {
            // Stops when `CanContinueLoading` returns false, and all setup below is skipped.
            if (!CommonUtils.CanContinueLoading(GetType(), this.DataContext)) return;

            // The PDF panel is scaled by the inverse of the UI scale factor, so a factor of 1.25
            // gives 0.8.
            var uiscaleFactor = this.configurationService.GetUserSettings().UIScaleFactor;
            if (uiscaleFactor != 1)
                this.myPdfPanel.LayoutTransform = new ScaleTransform(1 / uiscaleFactor, 1 / uiscaleFactor);
            else
                this.myPdfPanel.LayoutTransform = null;

            // The document viewer's scroll viewer is found by searching its visual tree, because
            // it is not reachable directly.
            var scrollViewer = UIUtils.GetDescendantByType(this.docViewer, typeof(ScrollViewer)) as ScrollViewer;
            if(scrollViewer != null)
                TabletHelper.SetPanning(scrollViewer, PanningMode.Both, 1, 2);
            if (ViewModel.IsPdfPanelVisible) {
                if (ViewModel.UpdateViewOnLoaded) {
                    // The PDF buffer takes precedence over the report preview buffer when both are
                    // set.
                    if (ViewModel.PdfDocumentBuffer != null)
                        LoadPdf(ViewModel.PdfDocumentBuffer);
                    else if (ViewModel.XtraReportPreviewDocumentBuffer != null) {
                        LoadXtraReportPreview(ViewModel.XtraReportPreviewDocumentBuffer);
                    }
                }
                // Restores the last stored offset, which is 0 if none was set.
                this.myPdfPanel.ScrollViewer.ScrollToVerticalOffset(this.verticalOffset);
            }
        }

        #endregion
    }
}
