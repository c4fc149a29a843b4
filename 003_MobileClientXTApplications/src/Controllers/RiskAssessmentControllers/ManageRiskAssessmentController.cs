/*
 * Runs the list screen for risk assessment results. The constructor sets the localization and
 * process ids and takes the repository from the composition container. Setup builds the view model
 * once. Run switches the process, sets the perspective and prepares a document controller for
 * editing, then shows the list. Editing is handed to that document controller, and deleting asks
 * the user first, so Run must come before any edit.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq.Expressions;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Loc;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.ViewModels.Risikobeurteilung;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers
{
    public class ManageRiskAssessmentController : ManagementControllerBase<RiskAssessmentResult>, IManagementControllerBaseFunctions
    {
        #region membres

        private DocumentRiskAssessmentController documentRiskAssessmentController;
        private readonly IRiskAssessmentRepository riskAssessmentRepository;
        private readonly RiskAssessmentControllerFactory riskAssessmentControllerFactory;

        #endregion

        #region Properties

        /// <summary>
        /// The as-cast gives null if the base view model is of another type.
        /// </summary>
        protected ManageRiskAssessmentViewModel ManageRiskAssessmentViewModel
        {
            get { return this.ManagementBaseViewModel as ManageRiskAssessmentViewModel; }
        }

        #endregion

        #region Constructors

        public ManageRiskAssessmentController(CompositionContainer container) : base(container)
        {
            LocalizationDictionaryId = "MobileClientXT.Applications:Loc.ManageRiskAssessmentControllerRes";
            ManagerProcessId = "ManageRiskAssessments";
            // GetExportedValue throws unless the container holds exactly one matching export. The
            // same repository is also stored as the base Repository.
            this.riskAssessmentRepository = container.GetExportedValue<IRiskAssessmentRepository>();
            Repository = riskAssessmentRepository;
            this.riskAssessmentControllerFactory = new RiskAssessmentControllerFactory();
        }
        #endregion

        public override void Setup()
        {
            // IsSetup is set only after the view model and base.Setup are done, so later calls
            // create no second view.
            if (!IsSetup)
            {
                ManagementBaseViewModel = this.ViewFactoryService.CreateViewWithViewModel<ManageRiskAssessmentViewModel>();

                base.Setup();
                IsSetup = true;
            }
        }

        #region IManagementControllerBaseFunctions
        public void Run(ManagementPerspective targetPerspective, TransitionDirection direction)
        {
            this.Setup();
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Risikobeurteilung, true);

            ManagementBaseViewModel.Perspective = targetPerspective;

            // The document controller is fetched on every Run and wired again with the after-leave
            // action and the abort handler.
            this.documentRiskAssessmentController = this.riskAssessmentControllerFactory.GetDocumentRiskAssessmentController(Container);
            this.documentRiskAssessmentController.AfterLeaveAction = () => DefaultAfterLeaveEditActions();
            documentRiskAssessmentController.SafeAddAbortParentProcessHandler(this.HandleAbortProcessFromEditQueryEvent);

            // Clearing first leaves the finish page with only the current default actions, even if
            // the controller already held some.
            documentRiskAssessmentController.ClearFurtherActions();
            DefaultFinishPageFurtherActivites.ForEach(e =>
                                                          {
                                                              // Each entry's Item1 command runs with a null
                                                              // parameter when its finish-page action fires; Item2
                                                              // is passed along with it.
                                                              documentRiskAssessmentController.AddFinishPageFurtherAction(() => e.Item1.Execute(null), e.Item2);
                                                          }
                );

            this.ShowPerspective(targetPerspective, direction);
        }
        #endregion

        protected override MemberLoadOptions<RiskAssessmentResult> AfterElementSelectedLoadOptions()
        {
            return new MemberLoadOptions<RiskAssessmentResult>().AddExclusiveMember(r => r.AttachedDocuments);
        }

        protected override bool CanEditQuery(RiskAssessmentResult taetigkeit)
        {
            // Every result may be edited; no check is made.
            return true;
        }

        protected override void InternalShowEdit(RiskAssessmentResult loadedTaetigkeitType, Object param)
        {
            try
            {
                // If starting fails with DocumentationControllerStartException, the message is
                // logged and BetriebCentralService.Reset(false) is called; other exceptions
                // propagate.
                this.documentRiskAssessmentController.StartDocumentationEdit(loadedTaetigkeitType, null);
            }
            catch (DocumentationControllerStartException ex)
            {
                logger.Error(ex.Message);
                this.BetriebCentralService.Reset(false);
            }
        }

        protected override bool CanDeleteQuery(System.Collections.ObjectModel.ObservableCollection<RiskAssessmentResult> selectedElements)
        {
            // Returns the user's yes/no answer. In any perspective other than mpTransmitted, an
            // extra line of text is added to the question; in mpTransmitted only the base text is
            // shown.
            return this.MessageWindowService.ShowQuestionYesNo(new LocTextExtension(LocalizationDictionaryId, "RisikobeurteilungEntfernen_Title").ResolveValue(),
                                          new LocTextExtension(LocalizationDictionaryId, "RisikobeurteilungEntfernen").ResolveValue() + (ManagementPerspective != ManagementPerspective.mpTransmitted ? "\n" + new LocTextExtension(LocalizationDictionaryId, "RisikobeurteilungEntfernenAddOn").ResolveValue() : ""));
        }
    }
}
