using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.EventArguments;
using MobileClientXT.Persistence.Repositories;
using WPFLocalizeExtension.Extensions;
using WPFLocalizeExtension.BaseExtensions;
using WPFLocalizeExtension.Engine;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Waf.Foundation;
using MobileClientXT.ExtensionInterface;

namespace MobileClientXT.Applications.Controllers
{
    /// <summary>
    /// Controller, der die Logik des TextBausteine-Dialogs implementiert.
    /// </summary>
    [Export]
    public class TextBausteineController : BaseController
    {
        private const string DICTIONARY = "MobileClientXT.Applications:Loc.TextBausteineControllerRes";
        /// <summary>
        /// Das ViewModel des TB-Dialogs. wird erst in der Initialize-Methode angelegt.
        /// </summary>
        private TextBausteineViewModel textBausteineViewModel;
        /// <summary>
        /// View-Model des Hauptdialogs.
        /// </summary>
        private readonly ShellViewModel shellViewModel;
        /// <summary>
        /// Hilfsvariable. Von welchem Dialog der TB-Dialog aufgerufen wurde.
        /// </summary>
        private object sender;

        #region Commands
        /// <summary>
        /// "Ok"-Command des TB-Dialogs.
        /// </summary>
        private readonly DelegateCommand okCommand;
        /// <summary>
        /// "Cancel"-Command des TB-Dialogs.
        /// </summary>
        private readonly DelegateCommand cancelCommand;
        /// <summary>
        /// Zum Ersetzen des zu bearbeitenden Textes in den TB-Dialogs Text durch einen Textbaustein.
        /// </summary>
        private readonly DelegateCommand saveTbCommand;
        /// <summary>
        /// Kommando zum Zurücksetzen der Änderungen im aktuell in der Bearbeitung aufgenommen TB.
        /// </summary>
        private readonly DelegateCommand cancelTbCommand;
        /// <summary>
        /// Kommando zum Anlegen eines neuen TB bzw. das Setzen der Bearbeitung eines vorhandenen TB.
        /// </summary>
        private readonly DelegateCommand newTbCommand;
        /// <summary>
        /// Starten der Bearbeitung eines vorhandenen TB
        /// </summary>
        private readonly DelegateCommand editTbCommand;
        /// <summary>
        /// Löschen des ausgewählten TB.
        /// </summary>
        private readonly DelegateCommand deleteTbCommand;
        /// <summary>
        /// Einsetzen des markierten Textbausteins.
        /// </summary>
        private readonly DelegateCommand useTbCommand;
        /// <summary>
        /// Kommando zum Zurücksetzen der Änderungen im aktuell aufgenommen Text.
        /// </summary>
        private readonly DelegateCommand undoTbCommand;
        #endregion

        #region Helper für die Steuerung des TB-Dialogs
        /// <summary>
        /// Hilfsvariable, Wie ist der Status der Validierung des TBdialog?
        /// </summary>
        private bool isValid;
        /// <summary>
        /// Ist der Dialog bereits angezeigt?
        /// Versucht der Benutzer den Dialog erneut zu öffnen, so wird die neue Anforderung ignoriert.
        /// </summary>
        private bool isOpen;
        #endregion

        #region BackgroundWorker
        /// <summary>
        /// Asynchrones Lesend er Textbausteine, mit dem Ziel, den Start der Aufnahmemaske nicht zu verzögern.
        /// </summary>
        private BackgroundWorker tbworker;
        #endregion

        #region Repositories
        /// <summary>
        /// Repository für den Zugriff auf die vorhandenen Textbausteine.
        /// </summary>
        protected readonly ITextBausteinRepository textBausteinRepository;
        #endregion

        #region Modellierung der Textbausteineordnung
        /// <summary>
        /// Liste von Referenzen auf TB-Objekte, welche sich auf einer "schmutzigen Liste" befinden, also durch den
        /// Benutzer an der Liste von Textbausteinen verändert worden sind.
        /// </summary>
        private List<MobileClientXT.Domain.TextBaustein> changedTextBlocks;
        #endregion

        /// <summary>
        /// Constructor, welcher den Dialog kapselt. Erlaubt es, im Gegensatz zum View-Model, die Simulation des modalen Verhaltens mit 
        /// <see cref="okCommand"/>.
        /// </summary>
        /// <param name="container">Container, aus dem das Textbaustein-Repository bezogen wird.</param>
        /// <param name="shellViewModel">View-Model des Hauptdialogs.</param>
        [ImportingConstructor]
        public TextBausteineController(CompositionContainer container, ShellViewModel shellViewModel)
            : base(container)
        {
            this.shellViewModel = shellViewModel;
            this.textBausteinRepository = container.GetExportedValue<ITextBausteinRepository>();

            okCommand = new DelegateCommand(Ok, CanOk);
            cancelCommand = new DelegateCommand(Cancel);
            useTbCommand = new DelegateCommand(UseTextBlock, CanUseTextBlock);
            cancelTbCommand = new DelegateCommand(CancelTextBlock, CanCancelTextBlock);
            newTbCommand = new DelegateCommand(CreateTextBlock, CanCreateTextblock);
            editTbCommand = new DelegateCommand(EditTextBlock, CanEditTextBlock);
            saveTbCommand = new DelegateCommand(SaveTextBlock, CanSaveTextBlock);
            deleteTbCommand = new DelegateCommand(DeleteTextBlock, CanDeleteTextBlock);
            undoTbCommand = new DelegateCommand(UndoUseTextBlock, CanUndoUseTextBlock);

            this.isValid = true;
            this.isOpen = false;
        }

        /// <summary>
        /// Initialisierung der Controllerklasse, welche abhängig von <paramref name="context"/> und <paramref name="process"/>
        /// auf die Sichtbarkeit der einzelnen Textbausteine achtet.
        /// </summary>
        /// <param name="context">Wird benutzt, um die Sichtbarkeit von Textbausteine zu regeln. Typischerweise wird ein XPath-artiger String übergeben.</param>
        /// <param name="process">Wird benutzt, um die Sichtbarkeit von Textbausteinen abhängig vom Fachprozess zu regeln. TYPISCHERWEISE  wird der Name des Plugins übergeben.</param>
        private void Initialize(string context, string process)
        {
            this.textBausteineViewModel = ViewFactoryService.CreateViewWithViewModel<TextBausteineViewModel>();

            tbworker = new BackgroundWorker();
            tbworker.DoWork += LoadTextBlocks;
            tbworker.RunWorkerCompleted += LoadingTextBlocksComplete;
            // The repository, context and process are passed as one tuple, because DoWork receives
            // only a single argument object; LoadTextBlocks unpacks it in the same order.
            Tuple<ITextBausteinRepository, string, string> args = new Tuple<ITextBausteinRepository, string, string>(textBausteinRepository, context, process);

            // Loading starts before the view model is filled and shown, so the list arrives later
            // through LoadingTextBlocksComplete; until then TextBlockList is not set by this
            // controller.
            tbworker.RunWorkerAsync(args);

            this.textBausteineViewModel.Context = context;
            this.textBausteineViewModel.Process = process;

            this.textBausteineViewModel.OkCommand = okCommand;
            this.textBausteineViewModel.CancelCommand = cancelCommand;
            this.textBausteineViewModel.UseTbCommand = useTbCommand;
            this.textBausteineViewModel.CancelTbCommand = cancelTbCommand;
            this.textBausteineViewModel.NewTbCommand = newTbCommand;
            this.textBausteineViewModel.EditTbCommand = editTbCommand;
            this.textBausteineViewModel.DeleteTbCommand = deleteTbCommand;
            this.textBausteineViewModel.SaveTbCommand = saveTbCommand;
            this.textBausteineViewModel.UndoUseTbCommand = undoTbCommand;

            this.textBausteineViewModel.PropertyChanged += TextBlockViewModelChanged;
            this.changedTextBlocks = new List<TextBaustein>();
        }

        /// <summary>
        /// Hilfsmethode für den Background Worker. Setzt das Ergebnis des Lade-Prozesses für die Liste von Textbausteine in das 
        /// TextBlockView-Model.
        /// </summary>
        /// <param name="sender">Absender der Nachricht vom BackgroundWorker</param>
        /// <param name="e">Argumente der Nachricht vom BackgroundWorker</param>
        private void LoadingTextBlocksComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // The dialog may already be closed when loading finishes, since CloseTBDialog sets the
            // view model to null; the result is then dropped. A result that is not an IList of
            // TextBaustein, for example after an exception in DoWork, becomes a null list.
            if (this.textBausteineViewModel != null)
                textBausteineViewModel.TextBlockList = e.Error == null ? e.Result as IList<TextBaustein> : null;
        }

        /// <summary>
        /// Hilfsmethode für den Async-Lade-Prozess von Textbausteinen.
        /// </summary>
        /// <param name="sender">Absender der Nachricht vom BackgroundWorker</param>
        /// <param name="e">Argumente der Nachricht vom BackgroundWorker</param>
        private void LoadTextBlocks(object sender, DoWorkEventArgs e)
        {
            Tuple<ITextBausteinRepository, string, string> args = e.Argument as Tuple<ITextBausteinRepository, string, string>;

            // Without the expected tuple an empty list is returned rather than null, so the
            // completion handler still sets a usable list.
            if (args == null)
            {
                e.Result = new List<TextBaustein>();
                return;
            }
            
            var repo = args.Item1;
            e.Result = repo != null ?
                repo.ListAll()
                    .Where(tb =>
                    {
                        // A snippet matches when its Process is empty or equals the requested
                        // process exactly, and its Context is empty or is a prefix-extension of
                        // the requested context. Example: requested context "a/b" matches snippet
                        // contexts "a/b" and "a/b/c", but not "a". A null requested context keeps
                        // only snippets with an empty Context. The comparison is ordinal and
                        // case-sensitive.
                        return (string.IsNullOrEmpty(tb.Process) || string.Equals(tb.Process, args.Item3)) &&
                                (string.IsNullOrEmpty(tb.Context) ||
                                !string.IsNullOrEmpty(tb.Context) &&
                                args.Item2 != null && tb.Context.StartsWith(args.Item2)
                                );
                    }).ToList() : new List<TextBaustein>();
        }

        /// <summary>
        /// Initialisiert den Textbaustein-Dialog.
        /// </summary>
        /// <param name="sender">Dialog, von dem der TB-Dialog aufgerufen wurde.</param>
        /// <param name="textEventArgs">Kontext, Prozess, Überschriften, Texte, maximale Längen und Spellcheck-Einstellung für den Dialog.</param>
        public void ShowTextBlockDialog(object sender, TextEventArgs textEventArgs)
        {
            // A second request while the dialog is shown is ignored; isOpen is reset only in
            // CloseTBDialog, so every close path has to go through it or the dialog can never be
            // reopened.
            if (isOpen)
                return;
            isOpen = true;

            // Initialize builds a new view model and a new changed-snippet list on each opening,
            // so edits from an earlier opening are never carried over.
            Initialize(textEventArgs.Context, textEventArgs.Process);

            isValid = true;

            this.textBausteineViewModel.IsTBEditing = false;
            textBausteineViewModel.TargetHeading = textEventArgs.Title;
            textBausteineViewModel.TargetAdditionalHeading = textEventArgs.AdditionalTitle;
            textBausteineViewModel.TargetText = textEventArgs.Text;
            textBausteineViewModel.TargetAdditionalText = textEventArgs.AdditionalText;
            textBausteineViewModel.TargetMaxLength = textEventArgs.MaxLength;
            textBausteineViewModel.TargetAdditionalMaxLength = textEventArgs.AdditionalMaxLength;
            textBausteineViewModel.IsSpellcheck = textEventArgs.IsSpellcheck;

            // The caller is stored so that TextChangedEvent is raised with the original dialog as
            // sender; it is cleared on close.
            this.sender = sender;
            textBausteineViewModel.ShowDialog(shellViewModel.View);
        }

        /// <summary>
        /// Verkapselung des Ereignisses welches angestoßen wird, wenn per Doppelklick oder "Ok" der Text in den Controlle übernommen wird.
        /// </summary>
        public event EventHandler<TextEventArgs> TextChangedEvent;
        /// <summary>
        /// Protected wrapper for the "TextChanged"-Event.
        /// </summary>
        /// <param name="e">Event Argument</param>
        protected virtual void OnRaiseTextChangedEvent(TextEventArgs e)
        {
            EventHandler<TextEventArgs> raiseEvent = TextChangedEvent;

            // The event is skipped when there is no sender, so a text result produced after
            // CloseTBDialog reaches no one.
            if (raiseEvent != null && this.sender != null)
            {
                raiseEvent(this.sender, e);
            }
        }
        /// <summary>
        /// Handler für den Fall, das sich im TB-Dialog Änderungen ergeben
        /// </summary>
        /// <param name="sender">Absender der Nachricht, das sich im TB-Dialog Änderungen ergeben</param>
        /// <param name="e">Argumente der Nachricht, daß sich im TB-Dialog Änderungen ergeben</param>
        private void TextBlockViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            // falls sich der Status der Validierung der Eingabe im View-Model ändert, so auch hier verfolgen 
            // (ansonsten gibt es keinen Zusammenhang zwischen den Status im View-Model und hier, im Controller)
            if (e.PropertyName == "IsValid")
            {
                // The controller keeps its own copy of the validity state, because CanOk reads
                // this field and not the view model.
                isValid = textBausteineViewModel.IsValid;
                UpdateCommands();
                return;
            }

            if (e.PropertyName == "SelectedTextBlock")
            {
                UpdateCommands();
                return;
            }
        }

        /// <summary>
        /// Schließen des TB-Dialogs, Aufräumen der benutzten Ressourcen.
        /// </summary>
        private void CloseTBDialog()
        {
            if (this.textBausteineViewModel != null)
            {
                // The handler is detached before closing so the dropped view model no longer calls
                // UpdateCommands on this controller.
                this.textBausteineViewModel.PropertyChanged -= TextBlockViewModelChanged;
                textBausteineViewModel.Close();
            }
            this.textBausteineViewModel = null;
            this.sender = null;
            this.isOpen = false;
        }

        /// <summary>
        /// Aktualisiert alle Kommandos nach einem auszulösenden "CanExecute"-Ereignis
        /// </summary>
        private void UpdateCommands()
        {
            okCommand.RaiseCanExecuteChanged();
            cancelCommand.RaiseCanExecuteChanged();
            saveTbCommand.RaiseCanExecuteChanged();
            useTbCommand.RaiseCanExecuteChanged();
            editTbCommand.RaiseCanExecuteChanged();
            cancelTbCommand.RaiseCanExecuteChanged();
            newTbCommand.RaiseCanExecuteChanged();
            deleteTbCommand.RaiseCanExecuteChanged();
            undoTbCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Command für das Auslösen des "Abbrechen"-Buttons des TB-Dialogs.
        /// </summary>
        private void Cancel()
        {
            // falls der Benutzer noch nicht Textprozessiert hat -> nicht hinterfragen
            if (this.textBausteineViewModel.HasTextChanged == false
                    || MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "AbortTB_Tooltip").ResolveValue(), new LocTextExtension(DICTIONARY, "AbortMessage").ResolveValue()))
            {
                // Snippet changes are stored even when the dialog is cancelled; only the inserted
                // text is discarded, since no TextChangedEvent is raised here.
                FinishTextblocks();
                CloseTBDialog();
            }
        }
        #region Command Ok

        /// <summary>
        /// "Kann" das TB-Dialog "Ok"-Kommando ausgelöst werden?
        /// </summary>
        private bool CanOk()
        {
            return this.isValid;
        }

        /// <summary>
        /// Command für das Auslösen des "Ok"-Buttons des TB-Dialogs.
        /// </summary>
        private void Ok()
        {
            // Snippets are stored first, while changedTextBlocks is still filled; the text result
            // is raised before CloseTBDialog clears the sender, otherwise the event would be
            // skipped.
            FinishTextblocks();

            if (this.textBausteineViewModel == null)
                logger.Error("TextbausteineViewModel war schon wieder nicht da! >:( 20170908092156");
            else
                this.OnRaiseTextChangedEvent(new TextEventArgs(null, 0)
                {
                    Text = this.textBausteineViewModel.TargetText,
                    AdditionalText = this.textBausteineViewModel.TargetAdditionalText
                });

            CloseTBDialog();
        }

        /// <summary>
        /// Sicherung aller Änderungen an der Liste von "schmutzigen" Textbausteinen: der Zustand wird gesetzt
        /// und der Textbaustein in das Repository gespeichert.
        /// </summary>
        private void FinishTextblocks()
        {
            // Alle Textbausteine Änderungen persistieren
            foreach (var item in changedTextBlocks)
            {
                // Every changed snippet is marked Edited before it is stored, including snippets
                // flagged as Deleted, so a soft delete is persisted as an edit with Deleted set.
                item.State = Domain.MutableState.Edited;
                this.textBausteinRepository.Store(item);
            }
        }
        #endregion

        #region Command CancelTextBlock
        /// <summary>
        /// "Kann" das TB-Dialog "CancelTextBlock"-Kommando ausgelöst werden?
        /// </summary>
        private bool CanCancelTextBlock()
        {
            // Discarding and saving both require an open edit, so they are enabled together and
            // only between the start and the end of an edit.
            return this.textBausteineViewModel.EditedTextBlock != null && this.textBausteineViewModel.IsTBEditing;
        }

        /// <summary>
        /// Command für  das Auslösen des "Verwerfen"-Button eines TB-Dialogs, wenn darauf ein Textbaustein bearbeitet
        /// wird.
        /// </summary>
        private void CancelTextBlock()
        {
            this.textBausteineViewModel.IsTBEditing = false;
            this.textBausteineViewModel.EditedTextBlock = null;
            this.textBausteineViewModel.SelectedTextBlock = null;
            UpdateCommands();
        }
        #endregion

        #region Command SaveTextBlock
        /// <summary>
        /// "Kann" das TB-Dialog "SaveTextBlock"-Kommando ausgelöst werden?
        /// </summary>
        private bool CanSaveTextBlock()
        {
            return this.textBausteineViewModel.EditedTextBlock != null && this.textBausteineViewModel.IsTBEditing;
        }

        /// <summary>
        /// Command für das Auslösen des "Speichern"-Buttons eines TB-Dialogs, wenn darauf ein Textbaustein bearbeitet wird.
        /// </summary>
        private void SaveTextBlock()
        {
            this.textBausteineViewModel.IsTBEditing = false;
            // A snippet with an empty name or content ends editing without being saved; the
            // selected snippet stays unchanged and nothing is added to the list.
            if (string.IsNullOrEmpty(this.textBausteineViewModel.EditedTextBlock.Content) || string.IsNullOrEmpty(this.textBausteineViewModel.EditedTextBlock.Name))
            {
                this.textBausteineViewModel.EditedTextBlock = null;
                UpdateCommands();
                return;
            }

            // The edit values are copied onto the selected snippet instead of replacing it, so the
            // object held in the list and in changedTextBlocks stays the same. For a new snippet
            // or a copy the selected snippet is the edit object itself.
            this.textBausteineViewModel.SelectedTextBlock.Name = this.textBausteineViewModel.EditedTextBlock.Name;
            this.textBausteineViewModel.SelectedTextBlock.Content = this.textBausteineViewModel.EditedTextBlock.Content;
            this.textBausteineViewModel.SelectedTextBlock.AdditionalContent = this.textBausteineViewModel.EditedTextBlock.AdditionalContent;
            this.textBausteineViewModel.SelectedTextBlock.Process = this.textBausteineViewModel.EditedTextBlock.Process;
            this.textBausteineViewModel.SelectedTextBlock.Context = this.textBausteineViewModel.EditedTextBlock.Context;

            this.textBausteineViewModel.EditedTextBlock = null;
            // New snippets and copies are not yet in the list, so they are added here once;
            // existing ones are only updated in place.
            if (!this.textBausteineViewModel.TextBlockList.Contains(textBausteineViewModel.SelectedTextBlock))
                this.textBausteineViewModel.TextBlockList.Add(textBausteineViewModel.SelectedTextBlock);

            // Duplicates are avoided so each snippet is stored only once on close.
            if (!this.changedTextBlocks.Contains(this.textBausteineViewModel.SelectedTextBlock))
                this.changedTextBlocks.Add(this.textBausteineViewModel.SelectedTextBlock);
            this.textBausteineViewModel.Refresh();
            UpdateCommands();
        }

        #endregion

        #region Commmand UseTextBlock
        /// <summary>
        /// "Kann" das TB-Dialog "UseTextBlock"-Kommando ausgelöst werden?
        /// </summary>
        private bool CanUseTextBlock()
        {
            return this.textBausteineViewModel.SelectedTextBlock != null;
        }

        /// <summary>
        /// Command für das Auslösen des "Einsetzen"-Buttons eines TB-Dialogs, wenn darauf ein Textbaustein ausgewählt ist.
        /// </summary>
        private void UseTextBlock()
        {
            // The text before the insert is kept for a single step of undo; each new insert
            // overwrites it.
            this.textBausteineViewModel.UndoText = this.textBausteineViewModel.TargetText;
            this.textBausteineViewModel.UndoAdditionalText = this.textBausteineViewModel.TargetAdditionalText;
            this.textBausteineViewModel.InsertText(this.textBausteineViewModel.SelectedTextBlock.Content, this.textBausteineViewModel.SelectedTextBlock.AdditionalContent);
            UpdateCommands();
        }
        #endregion

        #region Command UndoUseTextBlock
        /// <summary>
        /// "Kann" das TB-Dialog "UndoUseTextBlock"-Kommando ausgelöst werden?
        /// </summary>
        private bool CanUndoUseTextBlock()
        {
            // Undo is possible only when the saved main text is not empty, so an insert into an
            // empty main text cannot be undone here.
            return !string.IsNullOrEmpty(this.textBausteineViewModel.UndoText);
        }

        /// <summary>
        /// Command für das Auslösen des "Zurück"-Buttons eines TB-Dialogs, wenn darauf ein Textbaustein ausgewählt ist.
        /// Setzt den Hauptext und Zusatztext auf den am Anfang belegten Zustand zurück.
        /// </summary>
        private void UndoUseTextBlock()
        {
            // Both texts are cleared first so InsertText starts from an empty state and rebuilds
            // the texts from the undo values.
            this.textBausteineViewModel.TargetText = null;
            this.textBausteineViewModel.TargetAdditionalText = null;
            this.textBausteineViewModel.InsertText(this.textBausteineViewModel.UndoText, this.textBausteineViewModel.UndoAdditionalText);

            // Clearing the undo values disables the undo command until the next insert.
            this.textBausteineViewModel.UndoText = null;
            this.textBausteineViewModel.UndoAdditionalText = null;
            UpdateCommands();
        }
        #endregion

        #region Command CreateNewTextBlock
        /// <summary>
        /// "Kann" das TB-Dialog "NewTextBlock"-Kommando ausgelöst werden?
        /// </summary>
        private bool CanCreateTextblock(object param)
        {
            // Creating snippets depends only on the license, not on the current selection or edit
            // state.
            return ConfigurationService.GetLicenseInfo().TextbausteineEditEnabled;
        }
        /// <summary>
        /// Command für das Auslösen des "Hinzufügen"-Buttons eines TB-Dialogs. 
        /// Startet die Bearbeitung eines neuen Textbausteinelements.
        /// </summary>
        private void CreateTextBlock(object param)
        {
            var tmp = new TextBaustein()
            {
                Content = "",
                AdditionalContent = "",
                Context = this.textBausteineViewModel.Context,
                Process = this.textBausteineViewModel.Process,
                Edit = true,
                Name = param as string ?? ""
            };
            this.textBausteineViewModel.EditedTextBlock = tmp;
            this.textBausteineViewModel.SelectedTextBlock = tmp;
            this.textBausteineViewModel.IsTBEditing = true;
            UpdateCommands();
        }
        #endregion

        #region Command EditTextBlock
        /// <summary>
        /// "Kann" das TB-Dialog "EditTextBlock"-Kommando ausgelöst werden?
        /// </summary>
        private bool CanEditTextBlock()
        {
            return this.textBausteineViewModel.SelectedTextBlock != null && !this.textBausteineViewModel.IsTBEditing;
        }

        /// <summary>
        /// Command für das Auslösen des "Bearbeiten"-Buttons eines TB-Dialogs. 
        /// Startet die Bearbeitung eines vorhandenen Textbausteinelements.
        /// </summary>
        private void EditTextBlock()
        {
            // A snippet that cannot be edited is copied with "_kopie" appended to its name; the
            // copy becomes the selection, so saving creates a new snippet and leaves the original
            // untouched. An editable snippet is edited through a temporary object that is copied
            // back on save.
            string copyname = this.textBausteineViewModel.SelectedTextBlock.Edit ? "" : "_kopie";
            TextBaustein tempTextBlockObject = new TextBaustein()
            {
                Name = this.textBausteineViewModel.SelectedTextBlock.Name + copyname,
                Content = this.textBausteineViewModel.SelectedTextBlock.Content,
                AdditionalContent = this.textBausteineViewModel.SelectedTextBlock.AdditionalContent,
                Context = this.textBausteineViewModel.SelectedTextBlock.Context,
                Process = this.textBausteineViewModel.SelectedTextBlock.Process,
                Edit = true
            };

            if (this.textBausteineViewModel.SelectedTextBlock.Edit == false)
                this.textBausteineViewModel.SelectedTextBlock = tempTextBlockObject;
            this.textBausteineViewModel.EditedTextBlock = tempTextBlockObject;
            this.textBausteineViewModel.IsTBEditing = true;
            UpdateCommands();
            this.textBausteineViewModel.Refresh();
        }
        #endregion

        #region Command DeleteTextBlock
        /// <summary>
        /// "Kann" das TB-Dialog "DeleteTextBlock"-Kommando ausgelöst werden?
        /// </summary>
        private bool CanDeleteTextBlock()
        {
            // Only editable snippets can be deleted, and not while an edit is in progress.
            return this.textBausteineViewModel.SelectedTextBlock != null && this.textBausteineViewModel.SelectedTextBlock.Edit && !this.textBausteineViewModel.IsTBEditing;
        }

        /// <summary>
        /// Command für das Auslösen des "Löschen"-Buttons eines TB-Dialogs. 
        /// Löscht den aktuell gewählten Textbaustein.
        /// </summary>
        private void DeleteTextBlock()
        {
            if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "Delete_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "Delete").ResolveValue()))
            {
                // The snippet is removed from the list before its state is checked; the selection
                // is still needed below and is cleared only afterwards.
                this.textBausteineViewModel.TextBlockList.Remove(textBausteineViewModel.SelectedTextBlock);

                // A snippet without Id was never stored, so it is only dropped from the pending
                // changes. A stored snippet without ExternalId is deleted from the repository
                // immediately; one with an ExternalId is only flagged Deleted and stored on close.
                if(string.IsNullOrEmpty(this.textBausteineViewModel.SelectedTextBlock.Id) == false)
                {
                    if(string.IsNullOrEmpty(this.textBausteineViewModel.SelectedTextBlock.ExternalId))
                    {
                        this.textBausteinRepository.Delete(this.textBausteineViewModel.SelectedTextBlock);
                        this.changedTextBlocks.Remove(this.textBausteineViewModel.SelectedTextBlock);
                    }
                    else
                    {
                        this.textBausteineViewModel.SelectedTextBlock.Deleted = 1;
                        if (!this.changedTextBlocks.Contains(this.textBausteineViewModel.SelectedTextBlock))
                            this.changedTextBlocks.Add(this.textBausteineViewModel.SelectedTextBlock);
                    }
                }
                else
                {
                    this.changedTextBlocks.Remove(this.textBausteineViewModel.SelectedTextBlock);
                }
                this.textBausteineViewModel.SelectedTextBlock = null;
                this.textBausteineViewModel.Refresh();
            }
        }
        #endregion  
    }
}
