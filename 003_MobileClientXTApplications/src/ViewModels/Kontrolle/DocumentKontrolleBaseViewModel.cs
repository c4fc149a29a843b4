/*
 * A view-model base for a document control screen that holds the commands, texts and flags its
 * view binds to and passes display requests on to that view. Each setter compares the new value
 * with the stored one and raises a property-change notification only when they differ, so
 * assigning the same value again causes no update. The command properties have public setters and
 * no command is created in this class, so whoever uses it must assign them before the matching
 * controls can act. A few members also call the view directly, for example to mark the selected
 * part button or to fade detail panels in and out.
 */
using System.Waf.Applications;
using MobileClientXT.Applications.Views.Kontrolle;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    /// <summary>
    /// Typed to IDocumentKontrolleView, so ViewCore exposes the view operations that the last five
    /// methods and the SelectedPart setter call.
    /// </summary>
    public class DocumentKontrolleBaseViewModel : ViewModel<IDocumentKontrolleView>
    {
        public DocumentKontrolleBaseViewModel(IDocumentKontrolleView view)
            : base(view)
        {
        }

        ICommand abortProcessCommand;
        /// <summary>
        /// The != test on an ICommand compares references, so assigning the same command instance
        /// again raises nothing, while null is accepted and notified like any other change.
        /// </summary>
        public ICommand AbortProcessCommand
        {
            get { return abortProcessCommand; }
            set
            {
                if (abortProcessCommand != value)
                {
                    abortProcessCommand = value;
                    RaisePropertyChanged("AbortProcessCommand");
                }
            }
        }

        ICommand backCommand;
        public ICommand BackCommand
        {
            get { return backCommand; }
            set
            {
                if (backCommand != value)
                {
                    backCommand = value;
                    RaisePropertyChanged("BackCommand");
                }
            }
        }

        object kontrolleDetailView;
        /// <summary>
        /// Typed as object, so any view or content can be assigned, and the comparison below is by
        /// reference.
        /// </summary>
        public object KontrolleDetailView
        {
            get { return kontrolleDetailView; }
            set
            {
                // dirty workaround to refresch underlying render-surface
                if (kontrolleDetailView != value)
                {
                    // Bound listeners first read null and then the new value, which gives two
                    // notifications for one assignment; without the null step only one
                    // notification would be sent.
                    kontrolleDetailView = null;
                    RaisePropertyChanged("KontrolleDetailView");
                    kontrolleDetailView = value;
                    RaisePropertyChanged("KontrolleDetailView");
                }
            }
        }

        object attachmentPrintRenderView;
        /// <summary>
        /// Unlike KontrolleDetailView, this setter raises a single notification and does not clear
        /// the value first.
        /// </summary>
        public object AttachmentPrintRenderView
        {
            get { return attachmentPrintRenderView; }
            set
            {
                if (attachmentPrintRenderView != value)
                {
                    attachmentPrintRenderView = value;
                    RaisePropertyChanged("AttachmentPrintRenderView");
                }
            }
        }

        /// <summary>
        /// An auto-property without notification, so changing it does not update any binding;
        /// readers pick up the value only when they next read it.
        /// </summary>
        public bool SelectFirstProcessStepOnShow { get; set; }

        string selectedPart;
        /// <summary>
        /// For strings, != compares contents, so assigning an equal string held in a different
        /// instance is ignored.
        /// </summary>
        public string SelectedPart
        {
            get { return selectedPart; }
            set
            {
                if (selectedPart != value)
                {
                    selectedPart = value;
                    RaisePropertyChanged("SelectedPart");
                    // Runs after the notification and only when the value actually changed, so the
                    // view marks its part button to match the new SelectedPart; setting the same
                    // part again does not mark it a second time.
                    ViewCore.MarkSelectedPartButton();
                }
            }
        }

        string infoMessage;
        public string InfoMessage
        {
            get { return infoMessage; }
            set
            {
                if (infoMessage != value)
                {
                    infoMessage = value;
                    RaisePropertyChanged("InfoMessage");
                }
            }
        }

        bool isAssistentInUse;
        public bool IsAssistentInUse
        {
            get { return isAssistentInUse; }
            set
            {
                if (isAssistentInUse != value)
                {
                    isAssistentInUse = value;
                    RaisePropertyChanged("IsAssistentInUse");
                }
            }
        }

        string anzahlSelectedPics;
        /// <summary>
        /// Holds the count of selected pictures as text, so whoever sets it decides the formatting;
        /// AnzahlSelectedFiles below works the same way for files.
        /// </summary>
        public string AnzahlSelectedPics
        {
            get { return anzahlSelectedPics; }
            set
            {
                if (anzahlSelectedPics != value)
                {
                    anzahlSelectedPics = value;
                    RaisePropertyChanged("AnzahlSelectedPics");
                }
            }
        }

        string anzahlSelectedFiles;
        public string AnzahlSelectedFiles
        {
            get { return anzahlSelectedFiles; }
            set
            {
                if (anzahlSelectedFiles != value)
                {
                    anzahlSelectedFiles = value;
                    RaisePropertyChanged("AnzahlSelectedFiles");
                }
            }
        }

        ICommand documentTermineCommand;
        public ICommand DocumentTermineCommand
        {
            get { return documentTermineCommand; }
            set
            {
                if (documentTermineCommand != value)
                {
                    documentTermineCommand = value;
                    RaisePropertyChanged("DocumentTermineCommand");
                }
            }
        }

        ICommand documentAllgemeineKontrolldatenCommand;
        public ICommand DocumentAllgemeineKontrolldatenCommand
        {
            get { return documentAllgemeineKontrolldatenCommand; }
            set
            {
                if (documentAllgemeineKontrolldatenCommand != value)
                {
                    documentAllgemeineKontrolldatenCommand = value;
                    RaisePropertyChanged("DocumentAllgemeineKontrolldatenCommand");
                }
            }
        }

        ICommand documentKennzeichnungsKontrolleCommand;
        public ICommand DocumentKennzeichnungsKontrolleCommand
        {
            get { return documentKennzeichnungsKontrolleCommand; }
            set
            {
                if (documentKennzeichnungsKontrolleCommand != value)
                {
                    documentKennzeichnungsKontrolleCommand = value;
                    RaisePropertyChanged("DocumentKennzeichnungsKontrolleCommand");
                }
            }
        }

        ICommand documentRiskChecklistCommand;
        public ICommand DocumentRiskChecklistCommand
        {
            get { return documentRiskChecklistCommand; }
            set
            {
                if (documentRiskChecklistCommand != value)
                {
                    documentRiskChecklistCommand = value;
                    RaisePropertyChanged("DocumentRiskChecklistCommand");
                }
            }
        }

        ICommand documentKontrollPunkteCommand;
        public ICommand DocumentKontrollPunkteCommand
        {
            get { return documentKontrollPunkteCommand; }
            set
            {
                if (documentKontrollPunkteCommand != value)
                {
                    documentKontrollPunkteCommand = value;
                    RaisePropertyChanged("DocumentKontrollPunkteCommand");
                }
            }
        }

        ICommand addKontrollBereichCommand;
        public ICommand AddKontrollBereichCommand
        {
            get { return addKontrollBereichCommand; }
            set
            {
                if (addKontrollBereichCommand != value)
                {
                    addKontrollBereichCommand = value;
                    RaisePropertyChanged("AddKontrollBereichCommand");
                }
            }
        }

        ICommand documentMassnahmenCommand;
        public ICommand DocumentMassnahmenCommand
        {
            get { return documentMassnahmenCommand; }
            set
            {
                if (documentMassnahmenCommand != value)
                {
                    documentMassnahmenCommand = value;
                    RaisePropertyChanged("DocumentMassnahmenCommand");
                }
            }
        }

        ICommand addMassnahmeCommand;
        public ICommand AddMassnahmeCommand
        {
            get { return addMassnahmeCommand; }
            set
            {
                if (addMassnahmeCommand != value)
                {
                    addMassnahmeCommand = value;
                    RaisePropertyChanged("AddMassnahmeCommand");
                }
            }
        }

        ICommand documentChecklistsCommand;
        public ICommand DocumentChecklistsCommand
        {
            get { return documentChecklistsCommand; }
            set
            {
                if (documentChecklistsCommand != value)
                {
                    documentChecklistsCommand = value;
                    RaisePropertyChanged("DocumentChecklistsCommand");
                }
            }
        }

        ICommand documentAllgemeineKontrolldaten2Command;
        public ICommand DocumentAllgemeineKontrolldaten2Command
        {
            get { return documentAllgemeineKontrolldaten2Command; }
            set
            {
                if (documentAllgemeineKontrolldaten2Command != value)
                {
                    documentAllgemeineKontrolldaten2Command = value;
                    RaisePropertyChanged("DocumentAllgemeineKontrolldaten2Command");
                }
            }
        }

        ICommand showAttachmentsCommand;
        public ICommand ShowAttachmentsCommand
        {
            get { return showAttachmentsCommand; }
            set
            {
                if (showAttachmentsCommand != value)
                {
                    showAttachmentsCommand = value;
                    RaisePropertyChanged("ShowAttachmentsCommand");
                }
            }
        }

        ICommand printPreviewCommand;
        public ICommand PrintPreviewCommand
        {
            get { return printPreviewCommand; }
            set
            {
                if (printPreviewCommand != value)
                {
                    printPreviewCommand = value;
                    RaisePropertyChanged("PrintPreviewCommand");
                }
            }
        }

        ICommand storeCommand;
        public ICommand StoreCommand
        {
            get { return storeCommand; }
            set
            {
                if (storeCommand != value)
                {
                    storeCommand = value;
                    RaisePropertyChanged("StoreCommand");
                }
            }
        }

        ICommand saveCommand;
        public ICommand SaveCommand
        {
            get { return saveCommand; }
            set
            {
                if (saveCommand != value)
                {
                    saveCommand = value;
                    RaisePropertyChanged("SaveCommand");
                }
            }
        }

        bool isSaveButtonVisible;
        /// <summary>
        /// A plain flag with change notification that the view can bind the visibility of its save
        /// button to.
        /// </summary>
        public bool IsSaveButtonVisible
        {
            get { return isSaveButtonVisible; }
            set
            {
                if (isSaveButtonVisible != value)
                {
                    isSaveButtonVisible = value;
                    RaisePropertyChanged("IsSaveButtonVisible");
                }
            }
        }

        ICommand selectPicsCommand;
        public ICommand SelectPicsCommand
        {
            get { return selectPicsCommand; }
            set
            {
                if (selectPicsCommand != value)
                {
                    selectPicsCommand = value;
                    RaisePropertyChanged("SelectPicsCommand");
                }
            }
        }

        ICommand selectFilesCommand;
        public ICommand SelectFilesCommand
        {
            get { return selectFilesCommand; }
            set
            {
                if (selectFilesCommand != value)
                {
                    selectFilesCommand = value;
                    RaisePropertyChanged("SelectFilesCommand");
                }
            }
        }

        /// <summary>
        /// Fade in and fade out are separate calls to the view, and this class does not record
        /// which state is showing.
        /// </summary>
        public void FadeInDocumentationDetail()
        {
            ViewCore.FadeInDocumentationDetail();
        }

        public void FadeOutDocumentationDetail()
        {
            ViewCore.FadeOutDocumentationDetail();
        }

        /// <summary>
        /// Like the other methods below, this only passes the request on to the view and changes no
        /// state held in this view model.
        /// </summary>
        public void RecalcBoundings()
        {
            ViewCore.RecalcBoundings();
        }

        /// <summary>
        /// Calls the view's UpdateRenderDummy method.
        /// </summary>
        public void UpdateRender()
        {
            ViewCore.UpdateRenderDummy();
        }

        public void PrepareForDocumentRender()
        {
            ViewCore.PrepareForDocumentRender();
        }
    }
}
