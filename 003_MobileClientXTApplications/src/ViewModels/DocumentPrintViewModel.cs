/*
 * Backs a print and preview screen that shows at most one kind of content at a time: a thumbnail,
 * an image, a document object, a PDF buffer or a report preview buffer. Each content setter writes
 * its own field and nulls the other four fields directly, then calls UpdateCommands so that the
 * bound visibility flags are read again. The two byte-buffer setters also push their data into the
 * view on every assignment, even when the same array is set again. Commands, button visibility,
 * the e-mail fields and the file texts are plain notifying properties that are set from outside.
 */
using System.Windows.Input;
using System.Waf.Applications;
using System.Windows.Media.Imaging;
using MobileClientXT.Applications.Views;

namespace MobileClientXT.Applications.ViewModels
{
    public class DocumentPrintViewModel : ViewModel<IDocumentPrintView>
    {
        /// <summary>
        /// Stays true only until the first call to UpdateCommands. While it is true,
        /// IsPdfPanelVisible reports true even though no buffer is loaded, so the PDF panel is what
        /// shows before any content arrives.
        /// </summary>
        private bool startInitialized = true;
        private ICommand backCommand;
        private bool isBackButtonVisible;
        private ICommand printCommand;
        private ICommand saveCommand;
        private ICommand startCommand;
        private bool isStartButtonVisible;
        private ICommand sendCommand;
        private string sendEmail;
        private bool isSendEmail;
        private BitmapFrame thumbnail;
        private string name;
        private string info;
        private string remark;
        private BitmapFrame imageSource;
        private object document;
        private byte[] pdfDocumentBuffer;
        private byte[] xtraReportPreviewDocumentBuffer;
        
        public DocumentPrintViewModel(IDocumentPrintView view) : base(view)
        {
            this.UpdateViewOnLoaded = true;
            this.IsBackButtonVisible = true;
        }
        
        public ZoomLevel DocumentZoomLevel { get; set; }

        public ICommand BackCommand
        {
            get { return this.backCommand; }
            set
            {
                if (this.backCommand != value)
                {
                    this.backCommand = value;
                    RaisePropertyChanged("BackCommand");
                }
            }
        }

        public bool IsBackButtonVisible
        {
            get { return this.isBackButtonVisible; }
            set
            {
                if (this.isBackButtonVisible != value)
                {
                    this.isBackButtonVisible = value;
                    RaisePropertyChanged("IsBackButtonVisible");
                }
            }
        }

        public ICommand PrintCommand
        {
            get { return this.printCommand; }
            set
            {
                if (this.printCommand != value)
                {
                    this.printCommand = value;
                    RaisePropertyChanged("PrintCommand");
                }
            }
        }

        public ICommand SaveCommand
        {
            get { return this.saveCommand; }
            set
            {
                if (this.saveCommand != value)
                {
                    this.saveCommand = value;
                    RaisePropertyChanged("SaveCommand");
                }
            }
        }

        public ICommand StartCommand
        {
            get { return this.startCommand; }
            set
            {
                if (this.startCommand != value)
                {
                    this.startCommand = value;
                    RaisePropertyChanged("StartCommand");
                }
            }
        }

        public bool IsStartButtonVisible
        {
            get { return this.isStartButtonVisible; }
            set
            {
                if (this.isStartButtonVisible != value)
                {
                    this.isStartButtonVisible = value;
                    RaisePropertyChanged("IsStartButtonVisible");
                }
            }
        }

        public ICommand SendCommand
        {
            get { return this.sendCommand; }
            set
            {
                if (this.sendCommand != value)
                {
                    this.sendCommand = value;
                    RaisePropertyChanged("SendCommand");
                }
            }
        }

        public string SendEmail
        {
            get { return this.sendEmail; }
            set
            {
                if (this.sendEmail != value)
                {
                    this.sendEmail = value;
                    RaisePropertyChanged("SendEmail");
                }
            }
        }

        public bool IsSendEmail
        {
            get { return this.isSendEmail; }
            set
            {
                if (this.isSendEmail != value)
                {
                    this.isSendEmail = value;
                    RaisePropertyChanged("IsSendEmail");
                }
            }
        }

        /// <summary>
        /// Derived from Name. Its change notification comes from UpdateCommands, which the Name
        /// setter calls.
        /// </summary>
        public bool IsFileInfoVisible => !string.IsNullOrEmpty(Name);

        public BitmapFrame Thumbnail
        {
            get { return this.thumbnail; }
            set
            {
                if (this.thumbnail != value)
                {
                    // The other content fields are cleared directly rather than through their
                    // setters. As a result, no PropertyChanged is raised for Document or
                    // ImageSource, and the view is not told to load anything. Only the visibility
                    // flags are refreshed.
                    this.document = null;
                    this.pdfDocumentBuffer = null;
                    this.xtraReportPreviewDocumentBuffer = null;
                    this.imageSource = null;
                    this.thumbnail = value;
                    UpdateCommands();
                    RaisePropertyChanged("Thumbnail");
                }
            }
        }

        public string Name
        {
            get { return this.name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    RaisePropertyChanged("Name");
                    // UpdateCommands also clears startInitialized, so setting a name before any
                    // content hides the initial PDF panel. For example, a fresh instance reports
                    // IsPdfPanelVisible as true; after Name is set to "report" with no buffer
                    // loaded, it reports false.
                    UpdateCommands();
                }
            }
        }

        public string Info
        {
            get { return this.info; }
            set
            {
                if (this.info != value)
                {
                    this.info = value;
                    RaisePropertyChanged("Info");
                }
            }
        }

        public string Remark
        {
            get { return this.remark; }
            set
            {
                if (this.remark != value)
                {
                    this.remark = value;
                    RaisePropertyChanged("Remark");
                }
            }
        }

        /// <summary>
        /// Only ImageSource feeds this flag. Setting Thumbnail clears imageSource, so this flag
        /// reads false while a thumbnail is shown.
        /// </summary>
        public bool IsImageVisible => this.ImageSource != null;

        public BitmapFrame ImageSource
        {
            get { return this.imageSource; }
            set
            {
                if (this.imageSource != value)
                {
                    this.imageSource = value;
                    this.document = null;
                    this.pdfDocumentBuffer = null;
                    this.xtraReportPreviewDocumentBuffer = null;
                    this.thumbnail = null;
                    UpdateCommands();
                    RaisePropertyChanged("ImageSource");
                }
            }
        }

        public bool IsXpsDocumentViewerVisible => this.Document != null;

        public object Document
        {
            get { return this.document; }
            set
            {
                if (this.document != value)
                {
                    this.document = value;
                    this.pdfDocumentBuffer = null;
                    this.xtraReportPreviewDocumentBuffer = null;
                    this.imageSource = null;
                    this.thumbnail = null;
                    UpdateCommands();
                    RaisePropertyChanged("Document");
                }
            }
        }

        /// <summary>
        /// For example, a new instance with no buffers gives true through startInitialized. After
        /// any content setter or the Name setter has run, startInitialized is false, so the flag is
        /// true only while one of the two buffers is non-null.
        /// </summary>
        public bool IsPdfPanelVisible => this.startInitialized || this.PdfDocumentBuffer != null || this.XtraReportPreviewDocumentBuffer != null;

        public byte[] PdfDocumentBuffer
        {
            get { return this.pdfDocumentBuffer; }
            // There is no equality check. Assigning the same array, or null, still clears the
            // other content and calls LoadPdf on the view. No PropertyChanged is raised for
            // PdfDocumentBuffer itself, so bindings learn of the change only through the
            // visibility flags.
            set
            {
                this.document = null;
                this.pdfDocumentBuffer = value;
                this.xtraReportPreviewDocumentBuffer = null;
                this.imageSource = null;
                this.thumbnail = null;
                UpdateCommands();
                // The field is passed after assignment, so clearing the buffer with null hands
                // null to the view.
                ViewCore.LoadPdf(this.pdfDocumentBuffer);
            }
        }

        public byte[] XtraReportPreviewDocumentBuffer
        {
            get { return this.xtraReportPreviewDocumentBuffer; }
            // Like PdfDocumentBuffer, this setter has no equality check and raises no notification
            // of its own. It reloads the view on every assignment.
            set
            {
                this.document = null;
                this.pdfDocumentBuffer = null;
                this.xtraReportPreviewDocumentBuffer = value;
                this.imageSource = null;
                this.thumbnail = null;
                UpdateCommands();
                ViewCore.LoadXtraReportPreview(this.xtraReportPreviewDocumentBuffer);
                // The visibility flags are raised both before and after the view loads the
                // preview, so bindings are notified a second time once LoadXtraReportPreview
                // returns.
                UpdateCommands();
            }
        }

        /// <summary>
        /// No ICommand is touched here. The method ends the initial state and raises the four
        /// derived visibility flags. Those flags have no setters of their own and rely on this call
        /// to notify bindings.
        /// </summary>
        private void UpdateCommands()
        {
            this.startInitialized = false;
            RaisePropertyChanged("IsFileInfoVisible");
            RaisePropertyChanged("IsImageVisible");
            RaisePropertyChanged("IsXpsDocumentViewerVisible");
            RaisePropertyChanged("IsPdfPanelVisible");
        }

        public bool UpdateViewOnLoaded { get; set; }

        public void SetVerticalOffset(double offset)
        {
            ViewCore.SetVerticalOffset(offset);
        }

        public void SetActionButtonMenuVisibility(bool isVisible)
        {
            // The menu stays hidden whenever an image is shown. For example, with isVisible true
            // and ImageSource set, false is passed; with ImageSource null, true is passed.
            ViewCore.SetActionButtonMenuVisibility(isVisible && !this.IsImageVisible);
        }

        /// <summary>
        /// Only forwards to the view. The buffers and document held in this view model stay as they
        /// are.
        /// </summary>
        public void DisposeDocument()
        {
            ViewCore.DisposeDocument();
        }
    }
}
