/*
 * Holds the bindable state of a screen for documenting a further activity: command slots for
 * navigating, storing, printing and picking pictures or files, an info message, the selected part,
 * the picture and file counts as text, and a hosted detail view. Setters store a value and notify
 * only when it changes, and two of them do more: one resets the detail view through null first,
 * the other asks the view to mark the chosen part. The methods pass layout and rendering requests
 * on to the view reached through ViewCore.
 */
using MobileClientXT.Applications.Views.Weiteretaetigkeiten;
using System.Windows.Input;
using System.Waf.Applications;


namespace MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten
{
    /// <summary>
    /// The constructor only hands the view to the base class, so every field starts out as null or
    /// false until it is assigned from outside.
    /// </summary>
    public class DocumentWeitereTaetigkeitBaseViewModel : ViewModel<IDocumentWeitereTaetigkeitView>
    {
        #region Fields

        private ICommand abortProcessCommand, backCommand, storeCommand;
        private object weitereTaetigkeitDetailView;
        /// <summary>
        /// The picture and file counts are strings, so the view shows exactly the text assigned
        /// rather than formatting a number.
        /// </summary>
        private string selectedPart, infoMessage, anzahlSelectedPics, anzahlSelectedFiles;
        private ICommand documentWeitereTaetigkeitCommand, printPreviewCommand, selectPicsCommand, selectFilesCommand;

      #endregion

      #region Constructors

      public DocumentWeitereTaetigkeitBaseViewModel(IDocumentWeitereTaetigkeitView view) : base(view)
      {
         
      }

        #endregion

        #region Properties
        public ICommand AbortProcessCommand
        {
            get { return this.abortProcessCommand; }
            set
            {
                if (this.abortProcessCommand != value)
                {
                    this.abortProcessCommand = value;
                    RaisePropertyChanged(nameof(AbortProcessCommand));
                }
            }
        }
        public ICommand BackCommand
        {
            get { return this.backCommand; }
            set
            {
                if (this.backCommand != value)
                {
                    this.backCommand = value;
                    RaisePropertyChanged(nameof(BackCommand));
                }
            }
        }
        public ICommand StoreCommand
        {
            get { return this.storeCommand; }
            set
            {
                if (this.storeCommand != value)
                {
                    this.storeCommand = value;
                    RaisePropertyChanged(nameof(StoreCommand));
                }
            }
        }

        public object WeitereTaetigkeitDetailView
        {
            get { return this.weitereTaetigkeitDetailView; }
            set
            {
                // Two notifications are raised, the first with null and the second with the new
                // value, so any binding target first lets go of the old content before it takes
                // the new one instead of switching straight from one view to the other.
                if (this.weitereTaetigkeitDetailView != value)
                {
                    this.weitereTaetigkeitDetailView = null;
                    RaisePropertyChanged(nameof(WeitereTaetigkeitDetailView));

                    this.weitereTaetigkeitDetailView = value;
                    RaisePropertyChanged(nameof(WeitereTaetigkeitDetailView));
                }
            }
        }

        /// <summary>
        /// Auto-property without change notification, so a binding does not see it change.
        /// </summary>
        public bool SelectFirstProcessStepOnShow { get; set; }

        public string SelectedPart
        {
            get { return this.selectedPart; }
            set
            {
                if (this.selectedPart != value)
                {
                    this.selectedPart = value;
                    RaisePropertyChanged(nameof(SelectedPart));
                    // The view is asked to mark the button of the new part only after a real
                    // change, so assigning the same part again neither notifies nor marks it
                    // again.
                    this.ViewCore.MarkSelectedPartButton();
                }
            }
        }
        public string InfoMessage
        {
            get { return this.infoMessage; }
            set
            {
                if (this.infoMessage != value)
                {
                    this.infoMessage = value;
                    RaisePropertyChanged(nameof(InfoMessage));
                }
            }
        }
        public ICommand DocumentWeitereTaetigkeitCommand
        {
            get { return this.documentWeitereTaetigkeitCommand; }
            set
            {
                if (this.documentWeitereTaetigkeitCommand != value)
                {
                    this.documentWeitereTaetigkeitCommand = value;
                    RaisePropertyChanged(nameof(DocumentWeitereTaetigkeitCommand));
                }
            }
        }

        public ICommand PrintPreviewCommand
        {
            get { return this.printPreviewCommand; }
            set
            {
                if (this.printPreviewCommand != value)
                {
                    this.printPreviewCommand = value;
                    RaisePropertyChanged(nameof(PrintPreviewCommand));
                }
            }
        }
        public ICommand SelectPicsCommand
        {
            get { return this.selectPicsCommand; }
            set
            {
                if (this.selectPicsCommand != value)
                {
                    this.selectPicsCommand = value;
                    RaisePropertyChanged(nameof(SelectPicsCommand));
                }
            }
        }
        public string AnzahlSelectedPics { get { return this.anzahlSelectedPics; } set { if (this.anzahlSelectedPics != value) { this.anzahlSelectedPics = value; RaisePropertyChanged(nameof(AnzahlSelectedPics)); } } }
        public ICommand SelectFilesCommand
        {
            get { return this.selectFilesCommand; }
            set
            {
                if (this.selectFilesCommand != value)
                {
                    this.selectFilesCommand = value;
                    RaisePropertyChanged(nameof(SelectFilesCommand));
                }
            }
        }
        public string AnzahlSelectedFiles { get { return this.anzahlSelectedFiles; } set { if (this.anzahlSelectedFiles != value) { this.anzahlSelectedFiles = value; RaisePropertyChanged(nameof(AnzahlSelectedFiles)); } } }
        #endregion

        #region Methods
        /// <summary>
        /// These methods forward to the view through ViewCore and add no logic of their own.
        /// </summary>
        public void FadeInDocumentationDetail()
        {
            ViewCore.FadeInDocumentationDetail();
        }

        public void FadeOutDocumentationDetail()
        {
            ViewCore.FadeOutDocumentationDetail();
        }

        public void RecalcBoundings()
        {
            ViewCore.RecalcBoundings();
        }

        public void UpdateRender()
        {
        }

        public void PrepareForDocumentRender()
        {
            ViewCore.PrepareForDocumentRender();
        }
        #endregion
    }
}
