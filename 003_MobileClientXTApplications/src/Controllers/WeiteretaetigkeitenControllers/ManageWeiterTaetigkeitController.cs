/*
 * Runs the management view for further activities. It builds its view model once and sets the
 * process and perspective on every Run. It also wires a documentation controller, obtained from
 * its own factory, that edits the selected activity. Opening a signed activity can require a
 * yes/no confirmation, and deleting always asks. A failed edit start is logged and the Betrieb
 * central service is reset instead of the exception propagating.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Controllers.WeiteretaetigkeitenControllers
{
    /// <summary>
    /// Lists the further activities, hands a selected one to the documentation controller for
    /// editing, and asks for confirmation before deleting.
    /// </summary>
    public class ManageWeiterTaetigkeitController : ManagementControllerBase<WeitereTaetigkeit>, IManagementControllerBaseFunctions
    {
        private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;
        private readonly WeitereTaetigkeitControllerFactory weitereTaetigkeitControllerFactory;
        private DocumentWeitereTaetigkeitBaseController documentWeitereTaetigkeitController;

        public ManageWeiterTaetigkeitController(CompositionContainer container) : base(container)
        {
            LocalizationDictionaryId = "MobileClientXT.Applications:Loc.ManageWeiterTaetigkeitControllerRes";
            ManagerProcessId = "ManageWeitereTaetigkeit";
            // The same repository is held in the typed field and in the base Repository property,
            // so base and derived code work on one instance.
            this.weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
            Repository = weitereTaetigkeitRepository;
            // The factory belongs to this controller instance, and every Run asks it for the
            // documentation controller.
            this.weitereTaetigkeitControllerFactory = new WeitereTaetigkeitControllerFactory();
        }

        public override void Setup()
        {
            // The view model is created once and must be assigned before base.Setup runs.
            if (!IsSetup)
            {
                ManagementBaseViewModel = this.ViewFactoryService.CreateViewWithViewModel<ManageWeitereTaetigkeitViewModel>();

                base.Setup();
                IsSetup = true;
            }
        }

        public void Run(ManagementPerspective targetPerspective, TransitionDirection direction)
        {
            this.Setup();
            // The process is switched to Weiteretaetigkeit before the perspective is set and
            // shown.
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Weiteretaetigkeit, true);

            ManagementBaseViewModel.Perspective = targetPerspective;

            // The documentation controller is wired again on every run; clearing first keeps
            // finish actions from piling up on a reused controller.
            this.documentWeitereTaetigkeitController = this.weitereTaetigkeitControllerFactory.GetDocumentWeitereTaetigkeitController(Container);
            // After the user leaves the edit, control returns through the base's default
            // after-leave actions.
            this.documentWeitereTaetigkeitController.AfterLeaveAction = () => DefaultAfterLeaveEditActions();
            this.documentWeitereTaetigkeitController.SafeAddAbortParentProcessHandler(this.HandleAbortProcessFromEditQueryEvent);
            this.documentWeitereTaetigkeitController.ClearFurtherActions();
            // Each default finish-page entry is a pair: Item1 is a command run with a null
            // parameter, and Item2 is passed along to AddFinishPageFurtherAction.
            DefaultFinishPageFurtherActivites.ForEach(e => documentWeitereTaetigkeitController.AddFinishPageFurtherAction(() => e.Item1.Execute(null), e.Item2));

            // The perspective is shown only after the wiring above, so a selection made in it
            // finds a prepared documentation controller.
            this.ShowPerspective(targetPerspective, direction);
        }

        protected override MemberLoadOptions<WeitereTaetigkeit> AfterElementSelectedLoadOptions()
        {
            // The selected activity is loaded with AttachedDocuments named as the exclusive member
            // of its load options.
            return new MemberLoadOptions<WeitereTaetigkeit>().AddExclusiveMember(w => w.AttachedDocuments);
        }

        /// <summary>
        /// A signed activity is only opened after the user confirms, when the user setting asks
        /// for the warning.
        /// </summary>
        protected override bool CanEditQuery(WeitereTaetigkeit taetigkeit)
        {
            // FormatSegment1 puts a line break into the localized warning text.
            var warnung = new LocTextExtension(LocalizationDictionaryId, "Unterschriftswarnung")
            {
                FormatSegment1 = "\n"
            };

            // The question is asked only when the user setting and the signature flag are both
            // set; the Yes/No answer is then returned, and in every other case editing goes ahead
            // without a prompt.
            return ConfigurationService.GetUserSettings().IsWarnSignWeitereTaetigkeit && taetigkeit.IsSignatureProvided
                ? MessageWindowService.ShowQuestionYesNo(new LocTextExtension(LocalizationDictionaryId, "Unterschriftswarnung_Title").ResolveValue(), warnung.ResolveValue())
                : true;
        }

        protected override void InternalShowEdit(WeitereTaetigkeit loadedTaetigkeitType, Object param)
        {
            try
            {
                // The param argument is not passed on; the edit is started with null as its second
                // argument.
                this.documentWeitereTaetigkeitController.StartDocumentationEdit(loadedTaetigkeitType, null);
            }
            catch (DocumentationControllerStartException ex)
            {
                // The start failure ends here: the message is logged and
                // BetriebCentralService.Reset is called with false.
                logger.Error(ex.Message);
                this.BetriebCentralService.Reset(false);
            }
        }

        protected override bool CanDeleteQuery(System.Collections.ObjectModel.ObservableCollection<WeitereTaetigkeit> selectedElements)
        {
            // Deleting always asks; in any perspective other than mpTransmitted, the
            // WTEntfernenAddOn text is appended after a line break.
            return MessageWindowService.ShowQuestionYesNo(new LocTextExtension(LocalizationDictionaryId, "WTEntfernen_Title").ResolveValue(),
                new LocTextExtension(LocalizationDictionaryId, "WTEntfernen").ResolveValue()
                + (ManagementPerspective != ManagementPerspective.mpTransmitted ? "\n" + new LocTextExtension(LocalizationDictionaryId, "WTEntfernenAddOn").ResolveValue() : ""));
        }
    }
}
