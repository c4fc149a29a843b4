/*
 * Shows an attached document or an attached file in one print view, and connects its buttons and
 * swipes to the print, save, send, external edit and back actions. ShowAttachedDocument and
 * ShowAttachedFile record the call mode and the e-mail settings provider. A LoadDocumentView
 * overload then fills the view model, records which item is current and runs a transition. Each
 * load that gets past its early checks sets one current field and clears the other, and the save,
 * send and edit actions build their lists from whichever is set. StepBackDocumentView clears the
 * view model and signals that the preview process has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Waf.Applications;

using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Applications.Views;

namespace MobileClientXT.Applications.Controllers
{
    public class DocumentPreviewController : ControllerBase.BaseController
    {
        /// <summary>
        /// Backs CanPrintDocument: the file overload resets it to false before checking the type,
        /// while the document overload only ever sets it to true when it finds XPS or PDF content.
        /// </summary>
        private bool canPrintDocument;
        /// <summary>
        /// Mode of the last Show call; in this mode the back button is hidden, the view opens
        /// through the central transition, and external editing does not step back afterwards.
        /// </summary>
        private bool isBetriebCentralCall;

        /// <summary>
        /// Process name sent with the finished event when the preview is left.
        /// </summary>
        public const string PROCESS_PREVIEW_DOCUMENT = "PreviewDocument";

        private MobileClientXT.Applications.ViewModels.DocumentPrintViewModel documentPrintViewModel;

        private readonly IDocumentOutputService documentOutputService;
        private readonly IAttachedFileRepository attachedFileRepository;
        private readonly IConfigurationService configurationService;

        private readonly MobileClientXT.Applications.Services.I18N i18N;

        private readonly DelegateCommand stepBackDocumentViewCommand;
        private readonly DelegateCommand printDocumentCommand;
        private readonly DelegateCommand saveCommand;
        private readonly DelegateCommand sendCommand;
        private readonly DelegateCommand startCommand;

        /// <summary>
        /// At most one of these two is set after a successful load; save, send, print and external
        /// edit act on whichever one it is.
        /// </summary>
        private AttachedDocument currentAttachedDocument;
        private AttachedFile currentAttachedFile;
        /// <summary>
        /// Kept from the last Show call so SendAttachedDocument can ask it for mail settings later.
        /// </summary>
        private IAttachedDocumentEmailSettingsProvider emailSettingsProvider;

        public DocumentPreviewController(CompositionContainer container) : base(container)
        {
            // Resource used to localize the view heading with the item's name.
            i18N = new I18N("MobileClientXT.Applications:Loc.DocumentPreviewControllerRes");

            // instantiate imports
            documentOutputService = container.GetExportedValue<IDocumentOutputService>();
            attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
            configurationService = container.GetExportedValue<IConfigurationService>();

            // create commands
            stepBackDocumentViewCommand = new DelegateCommand(StepBackDocumentView);
            // The print command is enabled only while canPrintDocument is true; the load methods
            // call RaiseCanExecuteChanged so the view re-queries it.
            printDocumentCommand = new DelegateCommand(PrintDocument, CanPrintDocument);
            saveCommand = new DelegateCommand(SaveDocument);
            // Sending is enabled only while the license info has Fachbereich settings and internet
            // services, rechecked on each CanExecute query.
            sendCommand = new DelegateCommand((d) => SendAttachedDocument(d), CanSendDocument);
            startCommand = new DelegateCommand(StartEditDocumentExternally);

            // create view and viewmodel
            documentPrintViewModel = ViewFactoryService.CreateViewWithViewModel<DocumentPrintViewModel>();

            // Get ConfigurationController Events
            container.GetExportedValue<ConfigurationController>().ConfigurationChangedEvent += OnConfigurationChanged;       

            // The view model only triggers these commands; all behaviour stays in this controller.
            documentPrintViewModel.PrintCommand = printDocumentCommand;
            documentPrintViewModel.SaveCommand = saveCommand;
            documentPrintViewModel.SendCommand = sendCommand;
            documentPrintViewModel.StartCommand = startCommand;
            documentPrintViewModel.BackCommand = stepBackDocumentViewCommand;
            // The starting zoom comes from user settings, and OnConfigurationChanged keeps it up
            // to date afterwards.
            documentPrintViewModel.DocumentZoomLevel = (ZoomLevel)ConfigurationService.GetUserSettings().DocumentZoomLevel;

            canPrintDocument = false;
            isBetriebCentralCall = false;
        }

        /// <summary>
        /// Reapplies the user's zoom level to the open view whenever the configuration controller
        /// reports a change.
        /// </summary>
        void OnConfigurationChanged(object sender, EventArgs e)
        {
            if (documentPrintViewModel != null)
            {
                documentPrintViewModel.DocumentZoomLevel = (ZoomLevel)configurationService.GetUserSettings().DocumentZoomLevel;
            }
        }

        /// <summary>
        /// The heading reads document.Name before LoadDocumentView checks for null, so document
        /// must not be null; the send option follows whether internet services are licensed.
        /// </summary>
        public void ShowAttachedDocument(AttachedDocument document, IAttachedDocumentEmailSettingsProvider emailSettings, bool isIntermediate = false, bool isBetriebCentralCall = false)
        {
            this.isBetriebCentralCall = isBetriebCentralCall;
            documentPrintViewModel.IsSendEmail = ConfigurationService.GetLicenseInfo().InternetServicesEnabled;
            documentPrintViewModel.IsBackButtonVisible = !isBetriebCentralCall;
            emailSettingsProvider = emailSettings;
            LoadDocumentView(i18N.Loc("HEADING_ATTACHMENT_VIEW", document.Name), document, isIntermediate, isBetriebCentralCall);
        }

        /// <summary>
        /// Same setup as ShowAttachedDocument, but for a stored file; file must not be null because
        /// its FileName is read for the heading.
        /// </summary>
        public void ShowAttachedFile(AttachedFile file, IAttachedDocumentEmailSettingsProvider emailSettings, bool isIntermediate = false, bool isBetriebCentralCall = false)
        {
            this.isBetriebCentralCall = isBetriebCentralCall;
            documentPrintViewModel.IsSendEmail = ConfigurationService.GetLicenseInfo().InternetServicesEnabled;
            documentPrintViewModel.IsBackButtonVisible = !isBetriebCentralCall;
            emailSettingsProvider = emailSettings;
            LoadDocumentView(i18N.Loc("HEADING_ATTACHMENT_VIEW", file.FileName), file, isIntermediate, isBetriebCentralCall);
        }

        /// <summary>
        /// Documents with no instances are ignored and leave the previous state in place. XPS wins
        /// over PDF: XPS bytes become a document sequence in Document, PDF bytes go to
        /// PdfDocumentBuffer, and either one makes the document printable.
        /// </summary>
        private void LoadDocumentView(string headerTitle, AttachedDocument attDocument, bool isIntermediate = false, bool isBetriebCentralCall = false)
        {
            if (attDocument == null)
                return;

            if (attDocument.Instances.Any())
            {
                currentAttachedDocument = attDocument;
                currentAttachedFile = null;

                if (attDocument.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfXPS) != null)
                {
                    var attDocumentXPS = attDocument.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfXPS);
                    canPrintDocument = true;
                    documentPrintViewModel.Document = XpsHelperService.ConvertBinaryXpsToDocumentSequence(attDocumentXPS.GetContent());
                }
                else if (attDocument.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfPDF) != null)
                {
                    var attDocumentPDF = attDocument.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfPDF);
                    canPrintDocument = true;
                    documentPrintViewModel.PdfDocumentBuffer = attDocumentPDF.GetContent();
                }

                // Enabled or Disabled the Start button
                documentPrintViewModel.IsStartButtonVisible = ConfigurationService.GetUserSettings().IsEnableExternalEditing;

                // canPrintDocument may have changed just above, so the print command must re-query
                // it.
                printDocumentCommand.RaiseCanExecuteChanged();
                var transition = new ProcessTransition(documentPrintViewModel.View, headerTitle);
                // Swiping next saves the item and swiping back leaves the preview, matching the
                // save and back buttons.
                transition.SetSwipeCommand(SwipeFunction.sfNext, saveCommand);
                transition.SetSwipeCommand(SwipeFunction.sfBack, stepBackDocumentViewCommand);
                // A central call takes precedence over an intermediate one; otherwise the view
                // opens with a normal forward transition.
                if (isBetriebCentralCall)
                    ExecuteBetriebCentralTransition(transition);
                else if (isIntermediate)
                    ExecuteIntermediateTransition(transition);
                else
                    ExecuteForwardTransition(transition);
            }
        }

        /// <summary>
        /// The content is read from the repository, and a null result aborts before any state
        /// changes. Images are shown as a bitmap. Other files show name, size, remark and
        /// thumbnail, and a file counts as PDF only when its name ends in .pdf in any case and its
        /// bytes pass IsPdf. For example, report.PDF with PDF bytes becomes printable, notes.docx
        /// goes straight to the external editor, and setup.exe stays as a non-printable info page.
        /// </summary>
        private void LoadDocumentView(string headerTitle, AttachedFile attFile, bool isIntermediate = false, bool isBetriebCentralCall = false)
        {
            if (attFile == null)
                return;

            byte[] content = attachedFileRepository.LoadContentOfAttachedFile(attFile);
            if (content == null)
                return;

            canPrintDocument = false;

            currentAttachedDocument = null;
            currentAttachedFile = attFile;

            // An image file goes straight to ImageSource, without the name, size and remark
            // fields.
            if (attFile.FileType == AttachedFileType.afImage)
            {
                documentPrintViewModel.ImageSource = CommonUtils.GetBitmapFrame(content);
            }
            else
            {
                documentPrintViewModel.Name = attFile.FileName;
                documentPrintViewModel.Info = CommonUtils.CalculateSize(content.Length);
                documentPrintViewModel.Remark = attFile.Remark;
                documentPrintViewModel.Thumbnail = (attFile.Thumbnail != null ? CommonUtils.GetBitmapFrame(attFile.Thumbnail) : null);

                if (attFile.FileName.ToLower().EndsWith(".pdf") && CommonUtils.IsPdf(content))
                {
                    canPrintDocument = true;
                    documentPrintViewModel.PdfDocumentBuffer = content;
                }
                else if (!attFile.FileName.ToLower().EndsWith(".exe") && !attFile.FileName.ToLower().EndsWith(".bat"))
                {
                    // currentAttachedFile is already set, so this file is the one handed to the
                    // editor; outside central mode this also runs StepBackDocumentView, and the
                    // return skips the transition.
                    StartEditDocumentExternally();
                    return;
                }
            }

            documentPrintViewModel.IsStartButtonVisible = true;
            printDocumentCommand.RaiseCanExecuteChanged();
            var transition = new ProcessTransition(documentPrintViewModel.View, headerTitle);
            transition.SetSwipeCommand(SwipeFunction.sfNext, saveCommand);
            transition.SetSwipeCommand(SwipeFunction.sfBack, stepBackDocumentViewCommand);
            if (isBetriebCentralCall)
                ExecuteBetriebCentralTransition(transition);
            else if (isIntermediate)
                ExecuteIntermediateTransition(transition);
            else
                ExecuteForwardTransition(transition);
        }

        /// <summary>
        /// Public so the back command, the back swipe and external editing can all end the preview.
        /// DisposeDocument runs first to release what the view model holds, the shown fields are
        /// then cleared, and the finished event is raised last.
        /// </summary>
        public void StepBackDocumentView()
        {
            // dispose locks
            documentPrintViewModel.DisposeDocument();

            documentPrintViewModel.ImageSource = null;
            documentPrintViewModel.Document = null;
            documentPrintViewModel.Thumbnail = null;
            documentPrintViewModel.Name = null;
            documentPrintViewModel.Info = null;
            documentPrintViewModel.Remark = null;

            RaiseAfterProcessFinishedEvent(PROCESS_PREVIEW_DOCUMENT);
        }

        private bool CanPrintDocument()
        {
            return canPrintDocument;
        }

        /// <summary>
        /// Acts only when an attached document is current, passing it to DocumentPrinterService.
        /// </summary>
        private void PrintDocument()
        {
            if (currentAttachedDocument != null)
            {
                DocumentPrinterService.PrintDocument(currentAttachedDocument, 1);
            }
        }

        /// <summary>
        /// Each list holds zero or one entry; if nothing was loaded, both empty lists still go to
        /// Save.
        /// </summary>
        private void SaveDocument()
        {
            List<AttachedDocument> saveAttachedDocuments = new List<AttachedDocument>();
            if (currentAttachedDocument != null)
            {
                saveAttachedDocuments.Add(currentAttachedDocument);
            }

            List<AttachedFile> saveAttachedFiles = new List<AttachedFile>();
            if (currentAttachedFile != null)
            {
                saveAttachedFiles.Add(currentAttachedFile);
            }

            documentOutputService.Save(saveAttachedDocuments, saveAttachedFiles);
        }

        /// <summary>
        /// Reads the license info on every call, so a license change takes effect the next time the
        /// command is queried.
        /// </summary>
        private bool CanSendDocument(object arg)
        {
            var info = configurationService.GetLicenseInfo();
            return info.GetFachbereichSettings() != null && info.InternetServicesEnabled;
        }

        /// <summary>
        /// Does nothing without a settings provider. A document gets its settings requested with
        /// the document itself, while a file gets them requested with null, which yields the main
        /// settings.
        /// </summary>
        private void SendAttachedDocument(object obj)
        {
            if (emailSettingsProvider != null)
            {
                List<EmailSettings> emailSettings = new List<EmailSettings>();

                List<AttachedDocument> sendAttachedDocuments = new List<AttachedDocument>();
                if (currentAttachedDocument != null)
                {
                    sendAttachedDocuments.Add(currentAttachedDocument);
                    var currentMailSettings = emailSettingsProvider.ProvideEmailSettings(ConfigurationService.GetUserSettings(), currentAttachedDocument, false);
                    if (currentMailSettings != null)
                        emailSettings.AddRange(currentMailSettings);
                }

                List<AttachedFile> sendAttachedFiles = new List<AttachedFile>();
                if (currentAttachedFile != null)
                {
                    sendAttachedFiles.Add(currentAttachedFile);
                    // main email settings though
                    var currentMailSettings = emailSettingsProvider.ProvideEmailSettings(ConfigurationService.GetUserSettings(), null, false);
                    if (currentMailSettings != null)
                        emailSettings.AddRange(currentMailSettings);

                }

                // Only the first collected e-mail setting is used; if the provider returned none,
                // null is passed on.
                documentOutputService.Send(emailSettings.FirstOrDefault(), sendAttachedDocuments, sendAttachedFiles);
            }
        }

        /// <summary>
        /// Hands the current item to external editing. In central mode the preview stays open,
        /// since it has no back button there; otherwise it steps back and ends the process.
        /// </summary>
        private void StartEditDocumentExternally()
        {
            List<AttachedDocument> sendAttachedDocuments = new List<AttachedDocument>();
            if (currentAttachedDocument != null)
            {
                sendAttachedDocuments.Add(currentAttachedDocument);
            }

            List<AttachedFile> sendAttachedFiles = new List<AttachedFile>();
            if (currentAttachedFile != null)
            {
                sendAttachedFiles.Add(currentAttachedFile);
            }

            documentOutputService.EditExternally(sendAttachedDocuments, sendAttachedFiles);
            if (!isBetriebCentralCall)
            {
                StepBackDocumentView();
            }
        }
    }
}
