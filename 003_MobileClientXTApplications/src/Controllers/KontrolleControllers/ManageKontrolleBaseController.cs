/*
 * Manages the list of Kontrolle records of one type and starts the sub-processes that work on the
 * selected record: editing it, documenting a risk assessment, and choosing pictures or files. The
 * constructor creates the three commands and the sub-controller factories. Setup hands the
 * commands to the view model, and Run calls Setup before it prepares the risk assessment
 * sub-controller and shows the target perspective. Sub-controllers report back through the
 * handlers at the end, which run DefaultAfterLeaveEditActions or go Back. UpdateCommands re-raises
 * CanExecuteChanged so the enablement checks re-read selection, license, perspective and state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition.Hosting;
using System.Waf.Applications;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Controllers.KontrolleControllers;
using MobileClientXT.Applications.Controllers.RiskAssessmentControllers;
using MobileClientXT.Applications.Controllers.SelectPicturesControllers;
using MobileClientXT.Applications.Controllers.SelectFilesControllers;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    /// <summary>
    /// Kontrollen
    /// </summary>
    public abstract class ManageKontrolleBaseController<TKontrolleType> : ManagementControllerBase<TKontrolleType>, IManagementControllerBaseFunctions
        where TKontrolleType : KontrolleBase, new()
    {
        #region Members

        // view model
        protected ManageKontrolleBaseViewModel<TKontrolleType> ManageKontrolleBaseViewModel
        {
            get
            {
                // The as-cast yields null while ManagementBaseViewModel is unset or of another
                // type. ManageTamKontrolleController assigns its view model before calling
                // base.Setup, so the cast is already set when Setup below uses it.
                return ManagementBaseViewModel as ManageKontrolleBaseViewModel<TKontrolleType>;
            }
        }

        // Unter-controllers

        private DocumentKontrolleBaseController<TKontrolleType> documentKontrolleBaseController = null;
        /// <summary>
        /// Each sub-controller field holds the instance from the latest factory call. The risk
        /// assessment controller is fetched only in Run, and DocumentNewRiskAssessment does nothing
        /// while it is still null.
        /// </summary>
        private SelectPicturesController selectPicturesController = null;
        private SelectFilesController selectFilesController = null;
        private DocumentRiskAssessmentController documentRiskAssessmentController = null;

        // commands
        private readonly DelegateCommand documentNewRiskAssessmentCommand;
        /// <summary>
        /// Created once in the constructor and attached to the view model in Setup. Their enabled
        /// state changes only when UpdateCommands raises CanExecuteChanged.
        /// </summary>
        private readonly DelegateCommand selectPicsCommand;
        private readonly DelegateCommand selectFilesCommand;

        // custom controllers
        private readonly KontrolleControllerFactory kontrolleControllerFactory;
        private readonly RiskAssessmentControllerFactory riskAssessmentControllerFactory;
        private readonly SelectPicturesControllerFactory selectPicturesControllerFactory;
        private readonly SelectFilesControllerFactory selectFilesControllerFactory;

        #endregion

        #region Constructors

        /// <summary>
        /// No view model exists yet at this point, so the commands are only created here and are
        /// attached later in Setup.
        /// </summary>
        protected ManageKontrolleBaseController(CompositionContainer container) : base(container)
        {
            // localized strings
            LocalizationDictionaryId = "MobileClientXT.Applications:Loc.ManageKontrolleBaseControllerRes";

            // unique process id - only needed by main manage controllers
            ManagerProcessId = "ManageKontrolleBase";

            // delegates
            documentNewRiskAssessmentCommand = new DelegateCommand(DocumentNewRiskAssessment, CanDocumentNewRiskAssessment);
            selectPicsCommand = new DelegateCommand(SelectPics, CanSelectPics);
            selectFilesCommand = new DelegateCommand(SelectFiles, CanSelectFiles);

            // custom controllers init
            selectPicturesControllerFactory = new SelectPicturesControllerFactory();
            selectFilesControllerFactory = new SelectFilesControllerFactory();
            kontrolleControllerFactory = new KontrolleControllerFactory();
            riskAssessmentControllerFactory = new RiskAssessmentControllerFactory();
        }

        /// <summary>
        /// base.Setup runs first so the base wiring is done before the three commands of this
        /// controller are attached.
        /// </summary>
        public override void Setup()
        {
            base.Setup();

            // Commands
            ManageKontrolleBaseViewModel.DocumentNewRiskAssessmentCommand = documentNewRiskAssessmentCommand;
            ManageKontrolleBaseViewModel.SelectPicsCommand = selectPicsCommand;
            ManageKontrolleBaseViewModel.SelectFilesCommand = selectFilesCommand;
        }

        /// <summary>
        /// The order of steps matters. Setup must run first because everything after it uses
        /// ManageKontrolleBaseViewModel, and the perspective is stored before the risk assessment
        /// controller is configured. ShowPerspective runs last, so the sub-controller is already
        /// wired when the view appears.
        /// </summary>
        public void Run(ManagementPerspective targetPerspective, TransitionDirection direction)
        {
            // Setup
            Setup();

            // startet
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Kontrolle, true);

            // REM: Damit die Klassen DocumentKontrolleBaseController und DocumentRiskAssessmentController nicht jedes Mal vom Container exportiert werden
            ManageKontrolleBaseViewModel.Perspective = targetPerspective;            

            // The factory result may be null. In that case no risk assessment handlers or actions
            // are added, and the risk assessment command returns early.
            documentRiskAssessmentController = riskAssessmentControllerFactory.GetDocumentRiskAssessmentController(container);

            // ClearFurtherActions runs before the adds so that the finish page offers only the
            // actions added here. In mpEdit it copies every default finish-page activity. In any
            // other perspective it offers a single back action that returns to mpTransmitted with
            // a backward transition.
            if (documentRiskAssessmentController != null)
            {
                // rise abort process
                documentRiskAssessmentController.SafeAddAbortParentProcessHandler(HandleAbortProcessFromEditQueryEvent);

                // after process finished actions
                documentRiskAssessmentController.AfterLeaveAction = DefaultAfterLeaveEditActions;

                // clear further actions
                documentRiskAssessmentController.ClearFurtherActions();

                // add custom further actions
                if (targetPerspective == ManagementPerspective.mpEdit)
                    foreach (var item in DefaultFinishPageFurtherActivites)
                        documentRiskAssessmentController.AddFinishPageFurtherAction(() => { item.Item1.Execute(null); }, item.Item2);
                else
                    documentRiskAssessmentController.AddFinishPageFurtherAction(() => { ShowPerspective(ManagementPerspective.mpTransmitted, TransitionDirection.tdBackward); }, new LocTextExtension(LocalizationDictionaryId, "NAV_BACK").ResolveValue());
            }

            // Transition
            ShowPerspective(targetPerspective, direction);
        }

        #endregion

        #region Base-Controller Implementation

        /// <summary>
        /// The document controller is chosen by IsNichtKontrolliert. It is then wired the same way
        /// as the risk assessment controller in Run: abort handler, after-leave action, cleared
        /// further actions, and the default finish-page activities. Editing starts only after all
        /// of that is in place.
        /// </summary>
        protected override void InternalShowEdit(TKontrolleType taetigkeit, object param)
        {            
            documentKontrolleBaseController = kontrolleControllerFactory.GetDocumentKontrolleController(Container, taetigkeit.IsNichtKontrolliert) as DocumentKontrolleBaseController<TKontrolleType>;

            // rise abort process
            documentKontrolleBaseController.SafeAddAbortParentProcessHandler(HandleAbortProcessFromEditQueryEvent);

            // after process finished actions
            documentKontrolleBaseController.AfterLeaveAction = DefaultAfterLeaveEditActions;

            // clear further actions
            documentKontrolleBaseController.ClearFurtherActions();

            // add finish page further actions
            DefaultFinishPageFurtherActivites.ForEach(e => { documentKontrolleBaseController.AddFinishPageFurtherAction(() => { e.Item1.Execute(null); }, e.Item2); });

            // start edit
            documentKontrolleBaseController.StartDocumentationEdit(taetigkeit);
        }

        /// <summary>
        /// Fills the counters shown for the current selection. Without a selected KontrolleBase,
        /// all three counters are nulled instead of being set to zero.
        /// </summary>
        protected override void UpdateCount()
        {
            if (ManagementBaseViewModel == null)
                return;

            var value = ManagementBaseViewModel.SelectedElement as KontrolleBase;

            if (value != null)
            {
                // Only attachments of type afGeneric count as files. Images are counted separately
                // per Kontrolle, so an owner with two generic files and three images shows 2 here
                // and the image count below.
                ManagementBaseViewModel.AnzahlSelectedDocuments = DocumentOutputSettingsControllerQuickSelection.CountDocuments().ToString();
                var attachments = AttachedFileRepository.FindByOwner(value.Id);
                ManagementBaseViewModel.AnzahlSelectedFiles = attachments.Count(af => af.FileType == AttachedFileType.afGeneric).ToString();
                ManagementBaseViewModel.AnzahlSelectedPics = "-";
                ManageKontrolleBaseViewModel.AnzahlSelectedPics = AttachedFileRepository.CountImageFilesByKontrolle(value.Id).ToString();
            }
            else
            {
                ManagementBaseViewModel.AnzahlSelectedDocuments = null;
                ManagementBaseViewModel.AnzahlSelectedFiles = null;
                ManagementBaseViewModel.AnzahlSelectedPics = null;                
            }
        }

        /// <summary>
        /// Asks for confirmation only when the user setting IsWarnSignKontrolle is on and the
        /// record already has a signature; the Yes/No answer then decides. If either condition is
        /// false, editing is allowed without a dialog. FormatSegment1 puts a line break into the
        /// formatted warning text.
        /// </summary>
        protected override bool CanEditQuery(TKontrolleType taetigkeit)
        {
            //REM: So lange es noch Bundle vllt mal gibt, ist diese Hardcoded-Unterscheidung noch nicht sehr schön. Es macht aber noch keinen Sinn vor der Version 2.x
            //     eine generische Lösung für die Unterscheidung zusammen mit einem entsprechenden 'Unterschriftswarnung' in die Umgebung in die Settings zu bringen.
            var u = new LocTextExtension(LocalizationDictionaryId, "Unterschriftswarnung") 
            { 
                FormatSegment1 = "\n"
            };

            return (ConfigurationService.GetUserSettings().IsWarnSignKontrolle && taetigkeit.IsSignatureProvided ? MessageWindowService.ShowQuestionYesNo(new LocTextExtension(LocalizationDictionaryId, "Unterschriftswarnung_Title").ResolveValue(), u.ResolveValue()) : true);
        }

        /// <summary>
        /// Always asks for confirmation. Outside mpTransmitted the add-on text is appended after a
        /// line break, so the dialog there shows both messages.
        /// </summary>
        protected override bool CanDeleteQuery(System.Collections.ObjectModel.ObservableCollection<TKontrolleType> selectedElements)
        {
            return MessageWindowService.ShowQuestionYesNo(new LocTextExtension(LocalizationDictionaryId, "KontrolleEntfernen_Title").ResolveValue(),
                new LocTextExtension(LocalizationDictionaryId, "KontrolleEntfernen").ResolveValue() + (ManagementPerspective != ManagementPerspective.mpTransmitted ? "\n" + new LocTextExtension(LocalizationDictionaryId, "KontrolleEntfernenAddOn").ResolveValue() : ""));
        }

        #endregion

        #region Pictures and Files 

        /// <summary>
        /// Every condition must hold: images are licensed, exactly one record is selected, that
        /// record is not marked nicht kontrolliert, the edit perspective is active, and the
        /// record's state is one of the valid edit states. CanSelectFiles below applies the same
        /// checks with FilesEnabled.
        /// </summary>
        private bool CanSelectPics()
        {
            return 
                ConfigurationService.GetLicenseInfo().ImagesEnabled &&
                ManagementBaseViewModel.SelectedElement != null &&
                ManagementBaseViewModel.SelectedElements.Count == 1 &&
                !ManagementBaseViewModel.SelectedElement.IsNichtKontrolliert &&
                ManagementPerspective == ManagementPerspective.mpEdit &&
                Transferable.GetValidEditStates().Any(s => s == ManagementBaseViewModel.SelectedElement.State);
        }

        private void SelectPics()
        {
            // When TransitionGuard returns true, nothing is started and no handlers are added.
            if (TransitionGuard("ManageKontrolleBaseController.SelectPics")) return;

            // The selection's Betrieb becomes the current one before the picture process starts.
            var taet = ManagementBaseViewModel.SelectedElement;

            // current betriebesetzen
            ProcessContainerViewModel.CurrentBetrieb = taet.Betrieb;

            // Three handlers are added: leave, abort and finished. Leave and finished both run the
            // after-leave actions, and abort goes Back.
            selectPicturesController = selectPicturesControllerFactory.GetSelectPicturesController(container);

            // rise leave query
            selectPicturesController.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveSelect);

            // rise abort process
            selectPicturesController.SafeAddAbortParentProcessHandler(HandleAbortSelect);

            // after process finished actions
            selectPicturesController.SafeAddAfterProcessFinishedHandler(HandleProcessFinishedSelect);

            // Load with members (avoid lazy loading!)
            taet = Repository.FindById(taet.Id, new MemberLoadOptions<TKontrolleType>().AddExclusiveMember(t => t.KontrollBereiche));

            // Both lists are filled in step, one entry per Kontrollpunkt, so equal indices belong
            // together. For example, two areas with three and one points produce four ids and four
            // descriptions.
            var ids = new List<string>();
            var descriptions = new List<string>();

            foreach (var bereich in taet.KontrollBereiche)
                foreach (var punkt in bereich.KontrollPunkte)
                {
                    ids.Add(punkt.Id);

                    descriptions.Add("Kontrollbereich '" + bereich.Name + "', Kontrollpunkt '" + punkt.KontrollPunktBezeichnung + "'");
                }

            // Current.Aktenzeichen is passed through EnsureSafeFileName before it is handed to the
            // picture process.
            selectPicturesController.StartSelectPictures(taet.Id, Current.Aktenzeichen.EnsureSafeFileName(), ids, descriptions);            
        }

        private bool CanSelectFiles()
        {
            return
                ConfigurationService.GetLicenseInfo().FilesEnabled &&
                ManagementBaseViewModel.SelectedElement != null &&
                ManagementBaseViewModel.SelectedElements.Count == 1 &&
                !ManagementBaseViewModel.SelectedElement.IsNichtKontrolliert &&
                ManagementPerspective == ManagementPerspective.mpEdit &&
                Transferable.GetValidEditStates().Any(s => s == ManagementBaseViewModel.SelectedElement.State);
        }

        /// <summary>
        /// Sets the current Betrieb and adds the same three handlers as SelectPics. It then starts
        /// the file process with only the record id, without reloading the record's areas.
        /// </summary>
        private void SelectFiles()
        {
            if (TransitionGuard("ManageKontrolleBaseController.SelectFiles")) return;

            var taet = ManagementBaseViewModel.SelectedElement;

            // current betrieb setzen
            ProcessContainerViewModel.CurrentBetrieb = taet.Betrieb;

            selectFilesController = selectFilesControllerFactory.GetSelectFilesController(container);

            // rise leave query
            selectFilesController.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveSelect);

            // rise abort process
            selectFilesController.SafeAddAbortParentProcessHandler(HandleAbortSelect);

            // after process finished actions
            selectFilesController.SafeAddAfterProcessFinishedHandler(HandleProcessFinishedSelect);

            selectFilesController.StartSelectFiles(taet.Id, true);
        }

        #endregion

        #region Document new

        /// <summary>
        /// Returns true only if all of these hold: risk assessment is enabled, a record is
        /// selected, it is not nicht kontrolliert, it is neither suspended nor deleted, and it can
        /// be reloaded. The reloaded record must also have no result with an Id in a state other
        /// than opened, deleted or aborted. For example, a result with an Id in msOpened still
        /// yields true, so documentation can go on. The reload with AfterElementSelectedLoadOptions
        /// brings in RiskAssessmentResult, and it runs on every enablement check.
        /// </summary>
        protected virtual bool IsDocumentNewRiskAssessment()
        {
            // enabled label in config?
            if (ConfigurationService.IsRisikoBeurteilungEnabled() && ManagementBaseViewModel.SelectedElement != null)                
            {                
                // Integration: Kontrolle(Erweiterung)

                // nicht kontrolliert?
                if (ManagementBaseViewModel.SelectedElement.IsNichtKontrolliert)
                    return false;

                // gültige states prüfen
                if (ManagementBaseViewModel.SelectedElement.State == MutableState.msSuspended || ManageKontrolleBaseViewModel.SelectedElement.State == MutableState.msDeleted)
                    return false;

                // neu laden um Risk-Assessment-Result nachzuladen
                var taetigkeit = Repository.FindById(ManagementBaseViewModel.SelectedElement.Id, AfterElementSelectedLoadOptions());

                // A record that is no longer in the repository disables the command.
                if (taetigkeit == null)
                    return false;

                // evtl. schon eine gültige RiskAssessment vorhanden?
                if (taetigkeit.RiskAssessmentResult != null &&
                    (taetigkeit.RiskAssessmentResult == null || taetigkeit.RiskAssessmentResult.Id != null) && (taetigkeit.RiskAssessmentResult != null && taetigkeit.RiskAssessmentResult.Id != null && taetigkeit.RiskAssessmentResult.State != MutableState.msOpened && 
                    taetigkeit.RiskAssessmentResult.State != MutableState.msDeleted && taetigkeit.RiskAssessmentResult.State != MutableState.msAborted))
                    return false;

                return true;
            }
            else
                return false;    
        }

        /// <summary>
        /// IsDocumentNewRiskAssessment is evaluated first, so its repository reload also happens
        /// when several records are selected.
        /// </summary>
        private bool CanDocumentNewRiskAssessment()
        {
            return IsDocumentNewRiskAssessment() && ManagementBaseViewModel.SelectedElements.Count == 1;
        }

        /// <summary>
        /// Returns early on an active transition or when Run found no risk assessment controller.
        /// If the record already has a risk assessment, that result is opened for editing.
        /// Otherwise a new one starts for the record's Betrieb, with the last risk assessment of
        /// the same Betrieb as template.
        /// </summary>
        private void DocumentNewRiskAssessment()
        {
            if (TransitionGuard("ManageKontrolleBaseController.DocumentNewRiskAssessment") || documentRiskAssessmentController == null)
                return;

            logger.Info("Enter DocumentNewRiskAssessment");

            // Reloaded without load options. The Betrieb, HasRiskAssessment and
            // RiskAssessmentResult used below are read from this instance.
            var taetigkeit = Repository.FindById(ManagementBaseViewModel.SelectedElement.Id);

            // current betrieb setzen
            ProcessContainerViewModel.CurrentBetrieb = taetigkeit.Betrieb;
            
            try
            {
                // start documentation edit
                if (taetigkeit.HasRiskAssessment)
                    documentRiskAssessmentController.StartDocumentationEdit(taetigkeit.RiskAssessmentResult);
                else // start documentation new
                    documentRiskAssessmentController.StartDocumentationNew(new DocumenationRiskAssessmentNewOptions()
                    {                        
                        Betrieb = taetigkeit.Betrieb,
                        Kontrolle = taetigkeit,
                        Template = Container.GetExportedValue<IRiskAssessmentRepository>().FindLastByBetrieb(taetigkeit.Betrieb)
                    });
            }
            catch (DocumentationControllerStartException e)
            {
                logger.Error(e.Message);
                // REM: Set BetriebCentralService.ReferenzBetriebRaw to null and IsCurrentSet to null
                BetriebCentralService.Reset(false);
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The three commands of this controller are refreshed before the base refreshes its own.
        /// </summary>
        protected override void UpdateCommands()
        {
            documentNewRiskAssessmentCommand.RaiseCanExecuteChanged();
            selectPicsCommand.RaiseCanExecuteChanged();
            selectFilesCommand.RaiseCanExecuteChanged();
            base.UpdateCommands();
        }

        #endregion

        #region Handler

        /// <summary>
        /// Runs the after-leave actions first, then sets Success so that leaving the picture or
        /// file process goes ahead.
        /// </summary>
        private void HandleLeaveSelect(object sender, ProcessEventArgs e)
        {
            // after process finish actions
            DefaultAfterLeaveEditActions();

            // Success
            e.Success = true;
        }

        private void HandleProcessFinishedSelect(object sender, ProcessEventArgs e)
        {
            DefaultAfterLeaveEditActions();            
        }

        /// <summary>
        /// An aborted picture or file process returns to the previous view. Success marks the abort
        /// as handled.
        /// </summary>
        private void HandleAbortSelect(object sender, ProcessEventArgs e)
        {
            Back();

            // Success
            e.Success = true;
        }

        #endregion
    }
}
