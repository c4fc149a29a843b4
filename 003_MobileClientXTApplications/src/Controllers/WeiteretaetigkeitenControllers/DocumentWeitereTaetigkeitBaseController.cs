namespace MobileClientXT.Applications.Controllers.WeiteretaetigkeitenControllers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Waf.Applications;

    using MobileClientXT.Applications.Controllers.ControllerBase;
    using MobileClientXT.Applications.EventArguments;
    using MobileClientXT.Applications.Services;
    using MobileClientXT.Applications.Services.Reporting;
    using MobileClientXT.Applications.ViewModels;
    using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
    using MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten;
    using MobileClientXT.Applications.ViewTypes;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;
    using MobileClientXT.Domain.Reports;
    using MobileClientXT.ExtensionInterface.Shared;
    using MobileClientXT.Persistence;
    using MobileClientXT.Persistence.Repositories;

    public class DocumentWeitereTaetigkeitBaseController
        : DocumentationControllerBase<WeitereTaetigkeit>
    {
        /// <summary>
        /// Die Behandlung einer weiteren Tätigkeit wird eingeleitet
        /// </summary>
        private DelegateCommand documentWeitereTaetigkeitCommand;

        /// <summary>
        /// Die Bind-View einer weiteren Tätigkeit
        /// </summary>
        protected EditWeitereTaetigkeitViewModel editWeitereTaetigkeitViewModel;

        /// <summary>
        /// Das Repository für weitere Tätigkeiten</summary>
        private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;

        /// <summary>
        /// Das Repository für das Betriebes</summary>
        private readonly IBetriebRepository betriebRepository;

        /// <summary>
        /// Das ViewModel für die Bindung einer weiteren Tätigkeit</summary>
        private readonly DocumentWeitereTaetigkeitBaseViewModel documentWeitereTaetigkeitBaseViewModel;

        /// <summary>
        /// Service zur hinzufügung weiterer Tätigkeiten zu einem bestehenden Betriebsbesuche
        /// </summary>
        private readonly IBetriebsBesuchService betriebsBesuchService;

        /// <summary>
        /// Hält die Informationen, welches ViewModel fehlerhaft ist, wird benötigt, damit falls
        /// fehlerhafte ViewModels hinzugefügt werden, die nächste Schritt in der PDF nicht gesetzt wird.
        /// ViewModelName => Fehler
        /// </summary>
        protected Dictionary<string, Tuple<string, string>> viewModelErrors;

        /// <summary>
        /// Viewmodel für die Druckvorschau einer weiteren Tätigkeit
        /// </summary>
        private PrintPreviewWeitereTaetigkeitViewModel printPreviewWeitereTaetigkeitViewModel;

        /// <summary>
        /// Ansicht mit der Vorschau auf den Bericht</summary>
        private DocumentPrintViewModel documentPrintViewModel;

        /// <summary>
        /// Befehl die Druckvorschau einer weiteren Tätigkeit anzuzeigen
        /// </summary>
        private DelegateCommand printPreviewWtCommand;

        /// <summary>
        /// Befehl zur Anzeige der Einstellungen pro Bericht
        /// </summary>
        private DelegateCommand openReportSettingsCommand;

        /// <summary>
        /// Befehl zur Übernahme der Einstellungen pro Bericht
        /// </summary>
        private DelegateCommand acceptReportSettingsCommand;

        /// <summary>
        /// Liste der dem Benutzer zur Verfügung stehenden Berichte
        /// </summary>
        private List<ReportViewType> allAvailableReports;

        /// <summary>
        /// Liste der dem Benutzer zur Verfügung stehenden Berichte, die zur Anlage von mobil gelten
        /// </summary>
        private List<ReportViewType> mobilReports;

        /// <summary>
        /// Wird eine neue Instanz bearbeitet?
        /// </summary>
        private bool isNewInstance;

        #region Überschriebene Methoden

        /// <summary>
        /// Initialisiert alle Elemente, um die BasisDaten
        /// der Weiteren Tätigkeiten zu bearbeiten.
        /// </summary>
        protected void InitializeWeitereTaetigkeiten()
        {
            this.documentWeitereTaetigkeitCommand = new DelegateCommand(this.DocumentWeitereTaeitgikeit);
            this.editWeitereTaetigkeitViewModel = this.ViewFactoryService.CreateForDynamicTypedViewModel<EditWeitereTaetigkeitViewModel>();
            this.editWeitereTaetigkeitViewModel.ViewModelValidityChanged += this.HandleViewModelValidChanged;
        }

        /// <summary>
        /// Hier muss die Initialisierung aller Basisdaten der weiteren Tätigkeit angeschlossen sein
        /// </summary>
        protected void PrepareBasisdaten()
        { }

        /// <summary>
        /// Zeigt die Basisangaben der weiteren Tätigkeit an.
        /// </summary>
        private void DocumentWeitereTaeitgikeit()
        {
            // Once any report is signed, going back to the basic details first asks the user to
            // drop the signatures. If signatures are still present after that question, the basic
            // details view is not shown, so signed data cannot be edited.
            if (this.SignaturesProvided())
            {
                return;
            }

            this.documentWeitereTaetigkeitBaseViewModel.FadeOutDocumentationDetail();
            this.ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_WEITERETAETIGKEIT", i18N.Loc("WTBasisangaben"));
            this.documentWeitereTaetigkeitBaseViewModel.WeitereTaetigkeitDetailView = this.editWeitereTaetigkeitViewModel.View;
            this.documentWeitereTaetigkeitBaseViewModel.FadeInDocumentationDetail();
            this.documentWeitereTaetigkeitBaseViewModel.RecalcBoundings();
        }
        #endregion

        /// <summary>Creates a new instance of the DocumentWeitereTaetigkeitBaseController class. </summary>
        /// <param name="container">The Composition Container</param>
        public DocumentWeitereTaetigkeitBaseController(CompositionContainer container)
            : base(container)
        {
            this.weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
            this.betriebRepository = container.GetExportedValue<IBetriebRepository>();
            this.betriebsBesuchService = container.GetExportedValue<IBetriebsBesuchService>();
            this.ControllerProcessId = "DocumentWeitereTaetigkeit";
            this.i18N = new I18N("MobileClientXT.Applications:Loc.DocumentWeitereTaetigkeitControllerRes");
            this.Repository = this.weitereTaetigkeitRepository;

            this.documentWeitereTaetigkeitBaseViewModel =
                this.ViewFactoryService.CreateViewWithViewModel<DocumentWeitereTaetigkeitBaseViewModel>();
            this.documentWeitereTaetigkeitBaseViewModel.StoreCommand = this.StoreCommand;
            this.documentWeitereTaetigkeitBaseViewModel.AbortProcessCommand = this.AbortProcessCommand;
            this.documentWeitereTaetigkeitBaseViewModel.BackCommand = this.LeaveProcessCommand;

            this.EditView = this.documentWeitereTaetigkeitBaseViewModel.View as IView;

            this.ControllerState.ShowFinishPage = true;

            this.InitializeWeitereTaetigkeiten();
            this.IntitalizePrintPreview();
        }

        /// <summary>
        /// Geerbte Klasse kann hier diverse ViewModels preprocessen, bevor sie gebunden werden.
        /// </summary>
        /// <param name="wt"></param>
        public virtual void PreprocessViewModels(WeitereTaetigkeit wt)
        {
            if (this.ControllerState.IsNew)
            {
                this.editWeitereTaetigkeitViewModel.InitialValues(wt);
            }
        }

        /// <summary>
        /// Gibt den Inhalt des ControllerState zurück
        /// </summary>
        public ControllerStateBase DocumentWeitereTaetigkeitControllerState
        {
            get { return this.ControllerState; }
        }

        /// <summary>
        /// Triggered, wenn BetriebsPersonal geändert wird
        /// </summary>
        /// <param name="sender">object that fires the event</param>
        /// <param name="betriebModifiedEventArg">the event arguments.</param>
        private void BetriebCentralServiceOnBetriebModifiedEvent(object sender, BetriebModifiedEventArg betriebModifiedEventArg)
        {
            this.editWeitereTaetigkeitViewModel.AssignChangedPersonalList(
                betriebModifiedEventArg.ModifiedBetrieb.BetriebsPersonalList);
        }

        /// <summary>
        /// Initialisiert die Erfassung einer neuen Weiteren Tätigkeit
        /// </summary>
        /// <param name="options">Zusätzliche Informationen für die Dokumentation</param>
        public override void StartDocumentationNew(DocumentationNewOptions options)
        {
            var documenationWeitereTaetigkeitOptions = options as DocumenationWeitereTaetigkeitNewOptions;

            // The cast result is used without a check, so the options must be
            // DocumenationWeitereTaetigkeitNewOptions. The Betrieb may be null, which records an
            // activity for the user's own authority.
            this.Current = new WeitereTaetigkeit { StartTime = DateTime.Now, Betrieb = documenationWeitereTaetigkeitOptions.Betrieb, IsEmailVersand = true };

            base.StartDocumentationNew(options);
        }

        /// <summary>
        /// Startet die Dokumentation der weiteren Tätigkeit.
        /// </summary>
        protected override void PrepareDocumentation()
        {
            // This subscription is removed again in CleanUp; both must stay paired so that a
            // finished controller no longer gets Betrieb changes.
            this.BetriebCentralService.BetriebModifiedEvent += this.BetriebCentralServiceOnBetriebModifiedEvent;

            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Weiteretaetigkeit, false);
            
            this.viewModelErrors = new Dictionary<string, Tuple<string, string>>();

            this.PrepareBasisdaten();
            this.PreparePrintPreview(this.ControllerState.IsNew);
        }

        /// <summary>
        /// Prepare the object for store.
        /// </summary>
        /// <returns></returns>
        protected override WeitereTaetigkeit PrepareObjectForStore(WeitereTaetigkeit obj, bool unfinished = false)
        {
            this.Bind(obj);

            // With a type selected on 5 March 2024 this gives "<type name> vom 05.03.2024";
            // without a type, the literal "Weitere Taetigkeit" takes its place.
            obj.Bezeichnung = string.Format(
                "{0} vom {1:dd.MM.yyyy}",
                obj.WeitereTaetigkeitArt != null ? obj.WeitereTaetigkeitArt.Name : "Weitere Taetigkeit",
                obj.StartTime);

            if (!unfinished)
            {
                // Attachments are rebuilt from scratch on every final store, so reports stored
                // earlier are replaced rather than duplicated. A store with unfinished set keeps
                // the existing attachments and renders nothing.
                obj.AttachedDocuments.Clear();
                this.StoreReports(obj);
            }

            return obj;
        }

        /// <summary>
        /// Hook that will be called after successfull store of the instance.
        /// </summary>
        /// <param name="obj">Instance that was stored.</param>
        protected override void AfterSuccessfullStore(WeitereTaetigkeit obj)
        {
                // Betriebsbesuch Hook
            if(obj.Betrieb != null)
            {
                // Only activities with a Betrieb are added to a site visit. This runs before the
                // base hook, so that hook sees the instance with the visit already updated.
                this.betriebsBesuchService.AddTaetigkeitToMatchingBetriebsBesuch(obj.Betrieb, obj);
            }
            base.AfterSuccessfullStore(obj);
        }

        /// <summary>
        /// Initialisiert die EditView des Controller.
        /// </summary>
        /// <returns>Die EditView.</returns>
        protected override WeitereTaetigkeit InitializeEditView(WeitereTaetigkeit obj)
        {
            if (obj.Betrieb != null)
            {
                // The Betrieb is loaded again from the repository so that the edit view works on
                // the stored copy, including its current personnel list.
                obj.Betrieb = this.betriebRepository.FindById(obj.Betrieb.Id);
            }

            obj.Account =
                ConfigurationService.GetFbUserSettings().Account;
            this.documentWeitereTaetigkeitBaseViewModel.SelectFirstProcessStepOnShow = true;
            // On the first process step the abort command is withheld, so the view offers no abort
            // there.
            this.documentWeitereTaetigkeitBaseViewModel.AbortProcessCommand = this.ControllerState.IsInitialProcessStep ? null : this.AbortProcessCommand;
            this.documentWeitereTaetigkeitBaseViewModel.DocumentWeitereTaetigkeitCommand = this.documentWeitereTaetigkeitCommand;
            this.documentWeitereTaetigkeitBaseViewModel.PrintPreviewCommand = this.printPreviewWtCommand;

            this.editWeitereTaetigkeitViewModel.BindToViewModel(obj);

            // PreprocessViewModels runs after binding, so the initial values set for a new
            // instance overwrite the values just bound.
            this.PreprocessViewModels(obj);

            return obj;
        }

        /// <summary>
        /// Aktualisiert die Instanz einer weiteren Taetigkeit
        /// </summary>
        /// <param name="obj">Die bearbeitete weitere Tätigkeit</param>
        /// <returns>Die aktualisierte weitere Tätigkeit</returns>
        private WeitereTaetigkeit Bind(WeitereTaetigkeit obj)
        {
            this.editWeitereTaetigkeitViewModel.BindToModel(obj);
            // The signature flag is checked with remove set to false, so binding never asks the
            // user to drop signatures.
            obj.IsSignatureProvided = this.SignaturesProvided(false);
            return obj;
        }

        /// <summary>
        /// Setup the InfoView for documentation finished.
        /// </summary>
        /// <param name="result">Documentation is this instance.</param>
        /// <param name="processStepFinishDocumentationViewModel">InfoView object.</param>
        /// <param name="documentOutputSettingsController">The output options configure object; null if not used.</param>
        protected override void SetupFinishedPage(
            WeitereTaetigkeit result,
            ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel,
            DocumentOutputSettingsController documentOutputSettingsController)
        {
            processStepFinishDocumentationViewModel.InfoText = null;
            processStepFinishDocumentationViewModel.Heading = i18N.Loc("WTHeading");
            processStepFinishDocumentationViewModel.SubHeading = i18N.Loc("WTSubHeading");
            processStepFinishDocumentationViewModel.InfoHeading = i18N.Loc("WTInfoHeading");

            List<Tuple<string, string>> genInfo = new List<Tuple<string, string>>();
            genInfo.Add(new Tuple<string, string>(i18N.Loc("WTBezeichnung"), result.Bezeichnung));
            // Without a Betrieb the user's own authority is shown. The Zusatzbezeichnung is placed
            // on a second line only when it is present.
            if (result.Betrieb == null)
                genInfo.Add(new Tuple<string, string>(i18N.Loc("WTEigenbehoerde"), result.Account.Behoerde.Bezeichnung));
            else
                genInfo.Add(new Tuple<string, string>(i18N.Loc("WTBetrieb"), string.Format("{0}{1}{2}", result.Betrieb.Bezeichnung, result.Betrieb.Zusatzbezeichnung != null ? "\n" : "", result.Betrieb.Zusatzbezeichnung)));
            
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled)
            {
                // The sync row is shown only when multi-day site visits are enabled; any state
                // other than Unmodified is shown as "Ja".
                genInfo.Add(result.State != MutableState.OPEN ? new Tuple<string, string>(i18N.Loc("IsSync"), i18N.Loc("Ja")) : new Tuple<string, string>(i18N.Loc("IsSync"), i18N.Loc("Nein")));
            }

            processStepFinishDocumentationViewModel.InfoTextList = genInfo;
        }

        /// <summary>
        /// Does the cleanup
        /// </summary>
        protected override void CleanUp()
        {
            this.BetriebCentralService.BetriebModifiedEvent -= this.BetriebCentralServiceOnBetriebModifiedEvent;
            documentWeitereTaetigkeitBaseViewModel.InfoMessage = null;

            this.ExitPrintPreview();
            base.CleanUp();
        }        

        /// <summary>
        /// Eventhandler für "ViewModelValidityChanged" der jeweiligen ViewModels
        /// </summary>
        /// <param name="sender">Sender des Events (ViewModel)</param>
        /// <param name="isValid">Ist das ViewModel gültig?</param>
        /// <param name="errors">Die Fehler des ViewModels, wenn es nicht gültig ist</param>
        protected void HandleViewModelValidChanged(object sender, bool isValid, string errors)
        {
            this.InternalValidityHandler(sender, isValid, errors, null);
        }

        /// <summary>
        /// Interner Handler für die Behandlung einer Statusänderung eines (Sub)Viewmodel.
        /// </summary>
        /// <param name="sender">Sender des Events (ViewModel)</param>
        /// <param name="isValid">Ist das ViewModel gültig?</param>
        /// <param name="errors">Die Fehler des ViewModels, wenn es nicht gültig ist</param>
        /// <param name="validationSource">Titel der aufgetretenen Fehlermeldungen. Wird i18n übersetzung verwendet wird der Name des Viewmodels genommen.</param>
        protected void InternalValidityHandler(object sender, bool isValid, string errors, string validationSource)
        {
            // Validity events are ignored until PrepareDocumentation creates the dictionary,
            // because events fired while the view models are being built would otherwise fail on a
            // null dictionary.
            if (this.viewModelErrors == null)
            {
                return;
            }

            // The suffixes are stripped so that variants of the same view model share one key and
            // one localisation entry, and so replace each other's errors.
            var viewModelName = sender.GetType().Name.Replace("Tam", "").Replace("Lm", "").Replace("Fm", "").Replace("Dm", "");

            // Wenn der ViewModelname schon vorhanden ist müssen wir ihn entfernen
            if (this.viewModelErrors.ContainsKey(viewModelName))
            {
                // Each view model has at most one entry: the old entry is removed and is added
                // back only while the view model is invalid.
                this.viewModelErrors.Remove(viewModelName);
            }

            if (!isValid)
            {
                this.viewModelErrors.Add(viewModelName, new Tuple<string, string>(errors, validationSource));
            }

            // IsEditViewModelValid reflects the combined state of all reporting view models.
            this.IsEditViewModelValid = this.viewModelErrors.Count == 0;

            // With no errors the seed stays null and InfoMessage becomes null. Otherwise each
            // entry adds a newline, its title, ": ", a newline and the error text; the leading
            // newline is trimmed afterwards.
            var allErrors = this.viewModelErrors.Aggregate<KeyValuePair<string, Tuple<string, string>>, string>(
                null,
                (current, vmErrors) =>
                    current + Environment.NewLine + (string.IsNullOrEmpty(vmErrors.Value.Item2) ? this.i18N.Loc(vmErrors.Key) : vmErrors.Value.Item2) + ": "
                    + Environment.NewLine + vmErrors.Value.Item1);

            this.documentWeitereTaetigkeitBaseViewModel.InfoMessage = allErrors == null ? null : allErrors.TrimStart(Environment.NewLine.ToCharArray());
            this.UpdateCommands();
        }
        /// <summary>
        /// Prüft die gefundenen Berichte auf Unterschriften, und bietet aus, diese zu entfernen
        /// </summary>
        /// <returns>Wurden Unterschriften gefunden?</returns>
        protected bool SignaturesProvided(bool remove = true)
        {
            if (allAvailableReports == null)
                return false;

            // The same check is run again at the end because the user may have reset the
            // signatures in between; the return value reflects the state after the question.
            if (this.allAvailableReports.Any(rep => rep.IsSignatureProvided))
            {
                if (remove)
                {
                    if (MessageWindowService.ShowQuestionYesNo(this.i18N.Loc("SignatureRemove_Title"), this.i18N.Loc("SignatureRemove")))
                    {
                        // After signatures are reset, the preview is validated again so that its
                        // validity and the error list follow the new state.
                        this.allAvailableReports.ForEach(rep => rep.ResetSignatures());

                        this.printPreviewWeitereTaetigkeitViewModel.ValidatePrintPreview();
                    }
                    else
                    {
                        if (documentWeitereTaetigkeitBaseViewModel != null)
                        {
                            // When the user refuses, the print preview part is selected again so
                            // the signed reports stay in view.
                            documentWeitereTaetigkeitBaseViewModel.SelectedPart = "btnPrintPreview";
                        }
                    }
                }
            }

            return this.allAvailableReports.Any(rep => rep.IsSignatureProvided);
        }

        #region PrintPreview

        /// <summary>
        /// Initialisiert alle Teile für die Vorschau der weiteren Tätigkeit
        /// </summary>
        protected void IntitalizePrintPreview()
        {
            this.printPreviewWtCommand = new DelegateCommand(this.PrintPreviewWT, this.CanPrintPreviewWT);
            this.openReportSettingsCommand = new DelegateCommand(this.OpenReportSettings, this.CanOpenReportSettings);
            this.acceptReportSettingsCommand = new DelegateCommand(this.AcceptReportSettings);

            this.documentPrintViewModel = this.ViewFactoryService.CreateViewWithViewModel<DocumentPrintViewModel>();
            this.documentPrintViewModel.UpdateViewOnLoaded = false;

            this.printPreviewWeitereTaetigkeitViewModel = ViewFactoryService.CreateViewWithViewModel<PrintPreviewWeitereTaetigkeitViewModel>();
            this.printPreviewWeitereTaetigkeitViewModel.ReportPreviewView = this.documentPrintViewModel.View;
            this.printPreviewWeitereTaetigkeitViewModel.PropertyChanged += this.PrintPreviewKontrolleViewModelPropertyChanged;
            this.printPreviewWeitereTaetigkeitViewModel.OpenReportSettingsCommand = this.openReportSettingsCommand;
            this.printPreviewWeitereTaetigkeitViewModel.AcceptReportSettingsCommand = this.acceptReportSettingsCommand;

            this.printPreviewWeitereTaetigkeitViewModel.ViewModelValidityChanged += this.HandleViewModelValidChanged;
        }

        /// <summary>
        /// Prüft ob die geöffneten Parameter geöffnet werden können
        /// </summary>
        /// <returns>true wenn geöffnet werden kann</returns>
        private bool CanOpenReportSettings()
        {
            return true;
        }

        /// <summary>
        /// Öffnet die Parameter für einen Bericht
        /// </summary>
        private void OpenReportSettings()
        {
            //Unterschriften anbieten?
            printPreviewWeitereTaetigkeitViewModel.IsUnterschriften = printPreviewWeitereTaetigkeitViewModel.SelectedReport.ReportInfo.Singnees != null &&
                printPreviewWeitereTaetigkeitViewModel.SelectedReport.ReportInfo.Singnees.Length > 0;
            if (printPreviewWeitereTaetigkeitViewModel.IsUnterschriften)
            {
                // Signatures held in the preview are cleared when no report carries a valid
                // signature.
                if (!this.SignaturesProvided(false))
                {
                    //Loesche verucht ungueltige Unterschriften.
                    printPreviewWeitereTaetigkeitViewModel.ClearSignatures();
                }
            }

            //Sortierung anbieten?
            printPreviewWeitereTaetigkeitViewModel.IsSortierung = printPreviewWeitereTaetigkeitViewModel.SelectedReport.ReportInfo.GetTag("SortVerstossList") != null ||
                printPreviewWeitereTaetigkeitViewModel.SelectedReport.ReportInfo.GetTag("SortVerstossFeststellungList") != null;
        }

        /// <summary>
        /// Übernimmt die geänderten Einstellungen für den Bericht
        /// </summary>
        private void AcceptReportSettings()
        {
            // A signed report is always stored, so that it cannot be deselected from storing after
            // signing.
            if (this.printPreviewWeitereTaetigkeitViewModel.SelectedReport.IsSignatureProvided)
                this.printPreviewWeitereTaetigkeitViewModel.SelectedReport.IsStoreReport = true;

            // Remove followed by Add replaces the stored options of the selected report; calling
            // Add alone would throw when options already exist.
            this.Current.ReportProperties.Remove(this.printPreviewWeitereTaetigkeitViewModel.SelectedReport.Identifier);
            this.Current.ReportProperties.Add(this.printPreviewWeitereTaetigkeitViewModel.SelectedReport.Identifier, this.printPreviewWeitereTaetigkeitViewModel.StoredReportOptionsInfo);

            this.printPreviewWeitereTaetigkeitViewModel.ValidatePrintPreview();
            // Re-rendering the preview directly applies the accepted settings at once.
            this.PrintPreviewKontrolleViewModelPropertyChanged(this, new PropertyChangedEventArgs("SelectedReport"));
        }

        /// <summary>
        /// Stellt die Voraussetzungen für die Druckvorschau bereit
        /// </summary>
        /// <param name="isNew">Wird der Bericht neu angelegt</param>
        protected void PreparePrintPreview(bool isNew = false)
        {
            this.isNewInstance = isNew;
            this.ResetPrintPreview();

            this.documentPrintViewModel.SetActionButtonMenuVisibility(false);

            // Removing the handler before adding it again keeps a repeated preparation from
            // subscribing twice, which would process each rendering result twice.
            ReportManager.RenderingCompleted -= this.HandleRenderingComplete;
            ReportManager.RenderingCompleted += this.HandleRenderingComplete;

            // When the reports are not loaded, the report lists keep their previous values and the
            // preview command is only re-evaluated.
            if (ReportManager.ReportsLoaded())
            {
                List<ReportViewType> availableReports = this.GetAvailableReports();
                
                // Reports of class Mobil are kept apart: they are never offered in the preview,
                // but StoreReports always renders them in the background.
                this.mobilReports = availableReports.Where(rep => rep.ReportInfo.DocumentClass == AttachedDocumentClass.adcMobilDocument).ToList();
                this.allAvailableReports = availableReports.Where(rep => rep.ReportInfo.DocumentClass != AttachedDocumentClass.adcMobilDocument).ToList();
                printPreviewWeitereTaetigkeitViewModel.AvailableReports = allAvailableReports;

                this.PreselectStoredReports(this.Current, this.printPreviewWeitereTaetigkeitViewModel.AvailableReports, isNew);
            }

            this.printPreviewWtCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Stellt ive Liste der zur Verfügung stehenden Berichte und die jeweiligen Optionen bereit
        /// </summary>
        /// <returns>Liste der Berichte</returns>
        private List<ReportViewType> GetAvailableReports()
        {
            var reports = new List<ReportViewType>();

            if (!ReportManager.ReportsLoaded())
            {
                return reports;
            }

            return this.ProvideReportInfo();
        }

        /// <summary>
        /// IErstt die Berichte die angeboten werden können.
        /// </summary>
        /// <returns>Die Liste der Berichte</returns>
        public List<ReportViewType> ProvideReportInfo()
        {
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().WeitereTaetigkeitReports == null)
            {
                return new List<ReportViewType>();
            }

            // Configured report ids that ReportManager cannot resolve are dropped without notice.
            // Every resulting report starts with IsStoreReport set.
            return ConfigurationService.GetLicenseInfo().GetFachbereichSettings().WeitereTaetigkeitReports.Select(reportId => new { reportId, repInfo = ReportManager.ReportExists(reportId) })
                .Where(a => a.repInfo != null)
                .Select(a => new ReportViewType(a.repInfo) { IsStoreReport = true })
                .ToList();
        }

        /// <summary>
        /// Setzt den Zustand der Druckvorschau zurück
        /// </summary>
        private void ResetPrintPreview()
        {
            this.printPreviewWeitereTaetigkeitViewModel.IsEnableSignatures = true;
        }

        /// <summary>
        /// Speichert die Berichte in der Dokumentation
        /// </summary>
        /// <param name="localInstance">In der Instanz gespeichert werden sollen</param>
        /// <returns>Liste der gespeicherten Berichte</returns>
        private List<string> StoreReports(WeitereTaetigkeit localInstance)
        {
            var reportsStored = new List<string>();

            if (this.printPreviewWeitereTaetigkeitViewModel == null)
            {
                return reportsStored;
            }

            List<ReportViewType> reports = this.printPreviewWeitereTaetigkeitViewModel.AvailableReports;

            // Suffix for report names without a title format: the date, then the BetriebNr, or the
            // KreisKennung of the authority when there is no Betrieb. A start time of 5 March 2024
            // with BetriebNr 4711 gives "_20240305_4711".
            var zusatz = string.Format(
                        "_{1:yyyyMMdd}_{0}",
                (localInstance.Betrieb != null
                        ? localInstance.Betrieb.BetriebNr
                        : ConfigurationService.GetFbUserSettings().Account.Behoerde.KreisKennung),
                        localInstance.StartTime);

            //3) Mobil-Berichte laden und speichern
            var taskmobil = new Task<List<AttachedDocument>>(
                param =>
                    {
                        var list = new List<AttachedDocument>();
                        var parameters = param as Tuple<WeitereTaetigkeit, List<ReportViewType>>;
                        foreach (ReportViewType rep in parameters.Item2)
                        {
                            var title =
                                rep.ReportInfo.HasTitleFormat ?
                                rep.ReportInfo.GetFormattedTitle(localInstance) :
                                null;
                            var renderedReport = ReportManager.RenderReport(
                                rep.Identifier,
                                string.IsNullOrEmpty(title) ? rep.Title : title,
                                parameters.Item1);
                            // A report that renders to null is silently dropped, so the returned
                            // list can be shorter than the list of mobil reports.
                            if (renderedReport != null)
                            {
                                var ad = new MobileClientXT.Domain.AttachedDocument
                                {
                                    SourceExtension = rep.SelectionIdentifier,
                                    Name = (string.IsNullOrEmpty(title) ? (rep.Title + zusatz) : (title)),
                                    Class = rep.AttachedDocumentClass
                                };
                                ad.AddDocumentInstance(renderedReport.PdfRenderResult, AttachedDocumentFormat.adfPDF);
                                list.Add(ad);
                            }
                        }
                        return list;
                    }, new Tuple<WeitereTaetigkeit, List<ReportViewType>>(localInstance, this.mobilReports));
            taskmobil.Start();
            taskmobil.Wait();


            //2) Standardberichte
            foreach (ReportViewType report in reports)
            {
                // Only reports marked for storing with a usage below InputFormWithSelection, or
                // any report with usage Process, are rendered into attachments; other selectable
                // reports are skipped even when marked.
                if ((report.IsStoreReport && report.Usage < ReportUsage.InputFormWithSelection) ||
                    report.Usage == ReportUsage.Process)
                {
                    //ReportSingnatures nur an dieser Stelle verfügbar
                    localInstance.GivenSignature = report.ReportSignatures;

                    var title = report.ReportInfo.HasTitleFormat ?
                        report.ReportInfo.GetFormattedTitle(localInstance) :
                        null;
                    var renderedReport = ReportManager.RenderReport(
                        report.Identifier,
                        string.IsNullOrEmpty(title) ? report.Title : title,
                        localInstance);
                    if (renderedReport != null)
                    {
                        var ad = new MobileClientXT.Domain.AttachedDocument
                        {
                            SourceExtension = report.SelectionIdentifier,
                            Name = (string.IsNullOrEmpty(title) ? (report.Title + zusatz) : (title)),
                            Class = report.AttachedDocumentClass == AttachedDocumentClass.adcUnknown ? AttachedDocumentClass.adcWeitereTaetigkeitBericht : report.AttachedDocumentClass
                        };
                        ad.AddDocumentInstance(renderedReport.PdfRenderResult, AttachedDocumentFormat.adfPDF);

                        localInstance.AttachedDocuments.Add(ad);

                        // Only the SelectionIdentifier of successfully rendered standard reports
                        // is recorded; mobil reports never appear in this list.
                        reportsStored.Add(report.SelectionIdentifier);
                    }
                }
            }

            // The mobil reports render on a worker task that has finished before the standard
            // reports render on this thread, so the instance is never used by two threads at once.
            taskmobil.Wait();
            // Mobil attachments are appended after the standard reports, so they always come last
            // in AttachedDocuments.
            localInstance.AttachedDocuments.AddRange(taskmobil.Result);

            return reportsStored;
        }

        /// <summary>
        /// Beendigung der Klasse
        /// </summary>
        private void ExitPrintPreview()
        {
            if (this.printPreviewWeitereTaetigkeitViewModel == null)
            {
                return;
            }

            // Unsubscribing here keeps render results from reaching a controller that has already
            // been cleaned up.
            ReportManager.RenderingCompleted -= this.HandleRenderingComplete;
            this.documentPrintViewModel.DisposeDocument();
        }

        /// <summary>
        /// Wählt Berichte aus, die in der Dokumentation gespeichert werden sollen
        /// </summary>
        /// <param name="weitereTaetigkeit">Die zu bearbeitende Dokumentationsinstanz</param>
        /// <param name="reports">Die Liste der zur Verfügung stehenden Berichte</param>
        /// <param name="isNew">Wird eine neue Instanz bearbeitet?</param>
        private void PreselectStoredReports(WeitereTaetigkeit weitereTaetigkeit, IList<ReportViewType> reports, bool isNew)
        {
            if (reports == null || weitereTaetigkeit == null)
            {
                return;
            }

            foreach (ReportViewType report in reports)
            {
                // Every available report is marked for storing, whatever isNew says and whatever
                // the instance already holds.
                report.IsStoreReport = true;
            }
        }

        /// <summary>
        /// Prüft ob die Druckansicht der weiteren Tätigkeit dargestellt werden kann.
        /// </summary>
        /// <returns>true wenn Ja, sonst false</returns>
        private bool CanPrintPreviewWT()
        {
            return this.printPreviewWeitereTaetigkeitViewModel != null && this.printPreviewWeitereTaetigkeitViewModel.AvailableReports != null &&
                this.printPreviewWeitereTaetigkeitViewModel.AvailableReports.Count > 0;
        }

        /// <summary>
        /// Zeigt die Druckansicht der weiteren Tätigkeit an.
        /// </summary>
        private void PrintPreviewWT()
        {
            this.documentWeitereTaetigkeitBaseViewModel.FadeOutDocumentationDetail();
            this.documentWeitereTaetigkeitBaseViewModel.WeitereTaetigkeitDetailView = this.printPreviewWeitereTaetigkeitViewModel.View;
            this.documentWeitereTaetigkeitBaseViewModel.FadeInDocumentationDetail();
            this.documentWeitereTaetigkeitBaseViewModel.RecalcBoundings();

            this.ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_WEITERETAETIGKEIT", i18N.Loc("WTVorschauBericht"));

            // When a report is already selected it is rendered again explicitly. Setting the first
            // report instead triggers the render through the PropertyChanged handler.
            if (this.printPreviewWeitereTaetigkeitViewModel.SelectedReport != null)
            {
                this.PrintPreviewKontrolleViewModelPropertyChanged(this, new PropertyChangedEventArgs("SelectedReport"));
            }
            else
            {
                this.printPreviewWeitereTaetigkeitViewModel.SelectedReport = this.printPreviewWeitereTaetigkeitViewModel.AvailableReports.FirstOrDefault();
            }
            this.printPreviewWeitereTaetigkeitViewModel.InstanceWeitereTaetigkeit = this.Current;
            this.printPreviewWeitereTaetigkeitViewModel.ShowReportSettings(false);

            List<ReportInfoTag> storedOptions;
            // This throws when no report is available; CanPrintPreviewWT prevents that by
            // requiring at least one report.
            this.Current.ReportProperties.TryGetValue(this.printPreviewWeitereTaetigkeitViewModel.SelectedReport.Identifier, out storedOptions);
            this.printPreviewWeitereTaetigkeitViewModel.StoredReportOptionsInfo = storedOptions != null ? storedOptions : new List<ReportInfoTag>();
        }

        /// <summary>
        /// Wird die Tabelle der weiteren Tätigkeit angepasst wird hier der zu erzeugende Bericht bereinigt.
        /// </summary>
        /// <param name="sender">object that fires the event</param>
        /// <param name="e">the event arguments.</param>
        protected void PrintPreviewKontrolleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedReport")
            {
                if (this.printPreviewWeitereTaetigkeitViewModel.SelectedReport == null)
                {
                    return;
                }

                printPreviewWeitereTaetigkeitViewModel.StartWait();

                // The current edit state is bound into the instance before rendering, so the
                // preview shows the entered values and the signature flag as they stand now.
                Current = Bind(Current);
                var report = this.printPreviewWeitereTaetigkeitViewModel.SelectedReport;
                this.printPreviewWeitereTaetigkeitViewModel.VersionInfo = string.Format("{0} {1}", i18N.Loc("FormularVersion"), report.ReportInfo.Version);

                this.Current.GivenSignature = this.printPreviewWeitereTaetigkeitViewModel.SelectedReport.ReportSignatures;
                this.printPreviewWeitereTaetigkeitViewModel.RestoreVerticalScrollPosition();

                // Rendering runs asynchronously; the result arrives through
                // HandleRenderingComplete, which ends the wait started above.
                ReportManager.RenderReportAsync(report.Identifier, report.Title, this.Current);
            }
        }

        /// <summary>
        /// Wird das Erstellen des Berichts abgeschlossen, wird der Bericht in
        /// der Ansicht dargestellt.
        /// </summary>
        /// <param name="sender">object that fires the event</param>
        /// <param name="e">the event arguments.</param>
        protected void HandleRenderingComplete(object sender, RenderResultEventArgs e)
        {
            if (this.documentPrintViewModel == null || this.printPreviewWeitereTaetigkeitViewModel == null)
            {
                return;
            }

            // An empty or failed render leaves the previous PDF in view, but the wait indicator is
            // stopped in every case.
            if (e.RenderResult != null && e.RenderResult.PdfRenderResult != null && e.RenderResult.PdfRenderResult.Length > 0)
            {
                this.documentPrintViewModel.PdfDocumentBuffer = e.RenderResult.PdfRenderResult;
            }

            this.printPreviewWeitereTaetigkeitViewModel.StopWait();
            this.printPreviewWeitereTaetigkeitViewModel.RestoreVerticalScrollPosition();
        }

        #endregion PrintPreview
    }
}
