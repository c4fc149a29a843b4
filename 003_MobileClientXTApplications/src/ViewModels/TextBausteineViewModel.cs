/*
 * Holds the bindable state of a text-block dialog: command slots, the category and block lists,
 * the selected and edited block, and the target texts with their headings, length limits and undo
 * copies. Most setters store a new value and raise a change notification only when it differs from
 * the old one, so assigning an equal value notifies nobody. Commands and lists are assigned from
 * outside, and the few methods only pass dialog actions on to the view. Error text for data
 * binding comes from a DataErrorSupport built over this object, and EditedTextBlock together with
 * the Process and Context fields drives the TbAvailability value.
 */
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MobileClientXT.Foundation;
using System.Waf.Applications;

namespace MobileClientXT.Applications.ViewModels
{
    public class TextBausteineViewModel : ViewModel<ITextBausteineView>, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Created in the constructor with this instance and answers both IDataErrorInfo members;
        /// being readonly, the same support object serves the whole lifetime of the view model.
        /// </summary>
        private readonly DataErrorSupport dataErrorSupport;
        private ITextBausteineView view;
        private bool isValid;
        private ICommand okCommand, cancelCommand, useTbCommand, cancelTbCommand, newTbCommand, editTbCommand, saveTbCommand,
                         deleteTbCommand, undoUseTbCommand;
        private IList<string> textBlockCategoryList;
        private IList<TextBaustein> textBlockList;
        private TextBaustein selectedTextBlock, editedTextBlock;
        private string title;
        private bool isTBEditing, isAdditionalTextEditing;

        /// <summary>
        /// Public fields with no change notification; the TbAvailability setter copies them into
        /// EditedTextBlock for any nonzero value, so they must be assigned before that setter runs
        /// for the copy to carry them.
        /// </summary>
        public string Process, Context;

        // Aktuell (zu verarbeitene) Texte, die gerade im Bearbeiten-Modus sind
        private string targetHeading, targetAdditionalHeading, targetText, targetAdditionalText;
        private int targetMaxLength, targetAdditionalMaxLength;
        /// <summary>
        /// Nullable, so null is a third state apart from true and false; the setter's comparison
        /// counts a change from null to false as a change and notifies.
        /// </summary>
        private bool? isSpellcheck;
        private string undoText, undoAdditionalText;
        #endregion

        #region Constructors
        public TextBausteineViewModel(ITextBausteineView view) : base(view)
        {
            dataErrorSupport = new DataErrorSupport(this);
            // Written to the field directly, so no IsValid notification is raised during
            // construction and the dialog starts out valid.
            this.isValid = true;
            this.view = view;

            // Default heading and window title; later assignments through TargetHeading and Title
            // replace them and notify.
            this.targetHeading = "Eingabe";
            this.title = "Eingabehilfe";
        }
        #endregion

        #region Methods
        /// <summary>
        /// The methods in this region pass their calls to the view obtained through the base
        /// class's ViewCore and add no logic of their own.
        /// </summary>
        public void ShowDialog(object owner)
        {
            ViewCore.ShowDialog(owner);
        }

        public void Close()
        {
            ViewCore.Close();
        }

        public void InsertText(string text, string additionalText)
        {
            ViewCore.InsertText(text, additionalText);
        }

        public void Refresh()
        {
            ViewCore.Refresh();
        }

        public void ScaleUIByFactor(float factor)
        {
            ViewCore.ScaleUIByFactor(factor);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Explicit interface members, reachable only through an IDataErrorInfo reference as WPF
        /// binding validation uses it; derived classes reach the same object through the protected
        /// DataErrorSupport property.
        /// </summary>
        string IDataErrorInfo.Error => dataErrorSupport.Error;

        string IDataErrorInfo.this[string memberName] => dataErrorSupport[memberName];

        protected DataErrorSupport DataErrorSupport => dataErrorSupport;

        public bool IsValid
        {
            get { return this.isValid; }
            set
            {
                if (this.isValid != value)
                {
                    this.isValid = value;
                    RaisePropertyChanged(nameof(IsValid));
                }
            }
        }
        public ICommand OkCommand
        {
            get { return this.okCommand; }
            set
            {
                if (this.okCommand != value)
                {
                    this.okCommand = value;
                    RaisePropertyChanged(nameof(OkCommand));
                }
            }
        }
        public ICommand CancelCommand
        {
            get { return this.cancelCommand; }
            set
            {
                if (this.cancelCommand != value)
                {
                    this.cancelCommand = value;
                    RaisePropertyChanged(nameof(CancelCommand));
                }
            }
        }
        public ICommand UseTbCommand
        {
            get { return this.useTbCommand; }
            set
            {
                if (this.useTbCommand != value)
                {
                    this.useTbCommand = value;
                    RaisePropertyChanged(nameof(UseTbCommand));
                }
            }
        }
        public ICommand CancelTbCommand
        {
            get { return this.cancelTbCommand; }
            set
            {
                if (this.cancelTbCommand != value)
                {
                    this.cancelTbCommand = value;
                    RaisePropertyChanged(nameof(CancelTbCommand));
                }
            }
        }
        public ICommand NewTbCommand
        {
            get { return this.newTbCommand; }
            set
            {
                if (this.newTbCommand != value)
                {
                    this.newTbCommand = value;
                    RaisePropertyChanged(nameof(NewTbCommand));
                }
            }
        }
        public ICommand EditTbCommand
        {
            get { return this.editTbCommand; }
            set
            {
                if (this.editTbCommand != value)
                {
                    this.editTbCommand = value;
                    RaisePropertyChanged(nameof(EditTbCommand));
                }
            }
        }
        public ICommand SaveTbCommand
        {
            get { return this.saveTbCommand; }
            set
            {
                if (this.saveTbCommand != value)
                {
                    this.saveTbCommand = value;
                    RaisePropertyChanged(nameof(SaveTbCommand));
                }
            }
        }
        public ICommand DeleteTbCommand
        {
            get { return this.deleteTbCommand; }
            set
            {
                if (this.deleteTbCommand != value)
                {
                    this.deleteTbCommand = value;
                    RaisePropertyChanged(nameof(DeleteTbCommand));
                }
            }
        }
        public ICommand UndoUseTbCommand
        {
            get { return this.undoUseTbCommand; }
            set
            {
                if (this.undoUseTbCommand != value)
                {
                    this.undoUseTbCommand = value;
                    RaisePropertyChanged(nameof(UndoUseTbCommand));
                }
            }
        }
        public IList<string> TextBlockCategoryList
        {
            get { return this.textBlockCategoryList; }
            set
            {
                if (this.textBlockCategoryList != value)
                {
                    this.textBlockCategoryList = value;
                    RaisePropertyChanged(nameof(TextBlockCategoryList));
                }
            }
        }
        public IList<TextBaustein> TextBlockList
        {
            get { return this.textBlockList; }
            set
            {
                if (this.textBlockList != value)
                {
                    this.textBlockList = value;
                    RaisePropertyChanged(nameof(TextBlockList));
                }
            }
        }
        public TextBaustein SelectedTextBlock
        {
            get { return this.selectedTextBlock; }
            set
            {
                if (this.selectedTextBlock != value)
                {
                    this.selectedTextBlock = value;
                    RaisePropertyChanged(nameof(SelectedTextBlock));
                }
            }
        }
        public TextBaustein EditedTextBlock
        {
            get { return this.editedTextBlock; }
            set
            {
                if (this.editedTextBlock != value)
                {
                    this.editedTextBlock = value;
                    RaisePropertyChanged(nameof(EditedTextBlock));
                    // TbAvailability is notified too because its getter reads EditedTextBlock;
                    // without this, a bound control would keep showing the previous block's
                    // availability.
                    RaisePropertyChanged(nameof(TbAvailability));
                }
            }
        }

        public string Title { get { return title; } set { if (title != value) { title = value; RaisePropertyChanged(nameof(Title)); } } }

        public bool IsTBEditing { get { return isTBEditing; } set { if (isTBEditing != value) { isTBEditing = value; RaisePropertyChanged(nameof(IsTBEditing)); } } }

        public bool IsAdditionalTextEditing { get { return isAdditionalTextEditing; } set { if (isAdditionalTextEditing != value) { isAdditionalTextEditing = value; RaisePropertyChanged(nameof(IsAdditionalTextEditing)); } } }

        /// <summary>
        /// The getter yields 0 when a block is being edited and its Context is null or empty, and 1
        /// otherwise, including when EditedTextBlock is null; for example, a block with Context ""
        /// gives 0, while no block at all gives 1.
        /// </summary>
        public int TbAvailability { get { return EditedTextBlock != null && string.IsNullOrEmpty(EditedTextBlock.Context) ? 0 : 1; }
            set { 
                // The guard tests both SelectedTextBlock and EditedTextBlock, since the body writes
                // EditedTextBlock; otherwise a pushed value is ignored.
                if (this.SelectedTextBlock != null && this.EditedTextBlock != null)
                {
                    // A value of 0 clears Context and Process, so the getter afterwards reports 0;
                    // any other value, such as 1 or 5, copies this view model's Process and
                    // Context fields into the block, and the getter then reports 1 only if Context
                    // was non-empty.
                    if (value == 0)
                    {
                        this.EditedTextBlock.Context = null;
                        this.EditedTextBlock.Process = null;
                    }
                    else
                    {
                        this.EditedTextBlock.Context = this.Context;
                        this.EditedTextBlock.Process = this.Process;
                    }

                    // Raised on every accepted assignment, even when the value is the same,
                    // because this setter compares nothing and the Context it has just written
                    // decides what the getter returns.
                    RaisePropertyChanged(nameof(TbAvailability));
                }
            }
        }

        public string TargetHeading { get { return targetHeading; } set { if (targetHeading != value) { targetHeading = value; RaisePropertyChanged(nameof(TargetHeading)); } } }

        public string TargetAdditionalHeading { get { return targetAdditionalHeading; } set { if (targetAdditionalHeading != value) { targetAdditionalHeading = value; RaisePropertyChanged(nameof(TargetAdditionalHeading)); } } }
        
        /// <summary>
        /// The texts under edit and, two lines below, their maximum lengths; the setters store the
        /// texts as given without checking them against those limits.
        /// </summary>
        public string TargetText { get { return targetText; } set { if (targetText != value) { targetText = value; RaisePropertyChanged(nameof(TargetText)); } } }

        public string TargetAdditionalText { get { return targetAdditionalText; } set { if (targetAdditionalText != value) { targetAdditionalText = value; RaisePropertyChanged(nameof(TargetAdditionalText)); } } }

        public int TargetMaxLength { get { return targetMaxLength; } set { if (targetMaxLength != value) { targetMaxLength = value; RaisePropertyChanged(nameof(TargetMaxLength)); } } }

        public int TargetAdditionalMaxLength { get { return targetAdditionalMaxLength; } set { if (targetAdditionalMaxLength != value) { targetAdditionalMaxLength = value; RaisePropertyChanged(nameof(TargetAdditionalMaxLength)); } } }

        public bool? IsSpellcheck { get { return isSpellcheck; } set { if (isSpellcheck != value) { isSpellcheck = value; RaisePropertyChanged(nameof(IsSpellcheck)); } } }

        public string UndoText { get { return undoText; } set { if (undoText != value) { undoText = value; RaisePropertyChanged(nameof(UndoText)); } } }

        public string UndoAdditionalText { get { return undoAdditionalText; } set { if (undoAdditionalText != value) { undoAdditionalText = value; RaisePropertyChanged(nameof(UndoAdditionalText)); } } }

        /// <summary>
        /// Auto-property without change notification, so bindings are not told when the flag
        /// changes.
        /// </summary>
        public bool HasTextChanged { get; set; }
        #endregion
    }
}
