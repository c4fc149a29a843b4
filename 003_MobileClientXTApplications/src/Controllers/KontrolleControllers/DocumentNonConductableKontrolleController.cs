/*
 * Drives the documentation of an inspection that could not be carried out. The constructor picks
 * the matching repository and sets up basis data A and the print preview, and
 * PrepareDocumentationKontrolle fills them for a given Betrieb. New entities are flagged as not
 * inspected. Reports are limited to configured ones of the not-inspected document class. Basis
 * data B and attachments do no work here.
 */
namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
    using MobileClientXT.Applications.ViewModels.Kontrolle;
    using MobileClientXT.Applications.ViewTypes;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Checklists;
    using MobileClientXT.Domain.Reports;
    using MobileClientXT.Persistence.Repositories;
    using ViewModels;

    public class DocumentNonConductableKontrolleController<TKontrolleBase> : DocumentKontrolleBaseController
        <TKontrolleBase> where
            TKontrolleBase : KontrolleBase, new()
    {
        #region Constructors and Destructors

        public DocumentNonConductableKontrolleController(CompositionContainer container) : base(container)
        {
            // Takes the first exported repository whose SupportsType equals TKontrolleBase; if
            // none matches, or it is not an IBasicRepository<TKontrolleBase>, the as cast leaves
            // Repository null.
            this.Repository =
              container.GetExportedValues<INonGenericBasicRepository>()
                       .FirstOrDefault(ngbr => ngbr.SupportsType() == typeof(TKontrolleBase)) as IBasicRepository
                  <TKontrolleBase>;

            this.InitializeBasisDatenA();
            this.IntitalizePrintPreview();
        }

        #endregion

        #region Public Methods and Operators

        public override void PrepareDocumentationKontrolle(Betrieb betrieb, bool isNew = false)
        {
            // The base preparation runs first, then basis data A is filled from the Betrieb, then
            // the print preview is built with the isNew flag.
            base.PrepareDocumentationKontrolle(betrieb, isNew);
            this.PrepareBasisDatenA(betrieb);
            this.PreparePrintPreview(isNew);
        }

        public override TKontrolleBase New(Betrieb betrieb)
        {
            // The betrieb argument is not used; every new entity is marked IsNichtKontrolliert.
            return new TKontrolleBase() {IsNichtKontrolliert = true};
        }

        public override void SetupBasisDatenAViewModel()
        {
            this.DocumentKontrolleBaseDatenAViewModel =
                this.ViewFactoryService
                    .CreateViewWithViewModel
                    <DocumentNonConductableKontrolleDatenAViewModel>();
        }

        public override List<ReportViewType> ProvideReportInfo()
        {
            // Each configured report id is looked up with ReportExists; ids that return null or a
            // report of another document class are dropped, and each remaining report gives one
            // ReportViewType with no checklist id or name.
            return ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrolleReports.Select(
                 reportID => new
                 {
                     reportID,
                     repInfo = this.ReportManager.ReportExists(reportID)
                 }).Where(a => a.repInfo != null && a.repInfo.DocumentClass == AttachedDocumentClass.adcNichtKontrollBericht)
                 .Select(a => new ReportViewType(a.repInfo, null, null, this.ControllerState.IsNew)).ToList();
        }

        public override void PreprocessViewModels()
        {
        }

        #endregion

        protected override string GetProcessHeadingEdit()
        {
            return i18N.Loc("DocumentNonConductableInspection");
        }

        protected override string GetProcessHeadingNew()
        {
            return i18N.Loc("DocumentNonConductableInspection");
        }

        protected override void SetupFinishedPage(
            TKontrolleBase result,
            ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel,
            DocumentOutputSettingsController documentOutputSettingsController)
        {
            base.SetupFinishedPage(result, processStepFinishDocumentationViewModel, documentOutputSettingsController);
            processStepFinishDocumentationViewModel.Heading = i18N.Loc("KontrolleHeadingNonConductable");

            // Copies the info list the base built and swaps its first entry for a Conductable/Nein
            // pair; RemoveAt(0) throws if that list is empty.
            var infoTextList = new List<System.Tuple<string, string>>(processStepFinishDocumentationViewModel.InfoTextList);
            infoTextList.RemoveAt(0);
            infoTextList.Insert(0, new System.Tuple<string, string>(i18N.Loc("Conductable"), i18N.Loc("Nein")));
            processStepFinishDocumentationViewModel.InfoTextList = infoTextList;
        }

        /// <summary>
        /// No basis data B view model is created for this kind of inspection.
        /// </summary>
        public override void SetupBasisDatenBViewModel()
        {
        }

        /// <summary>
        /// Attachments are not bound; the entity is returned as it came in.
        /// </summary>
        public override TKontrolleBase BindAttachmentResult(TKontrolleBase kontrolle, List<AvailableAttachmentViewType> availableAttachmentList)
        {
            return kontrolle;
        }

        public override int GetAttachementPageCount(string attachmentId)
        {
            return 0;
        }
    }
}
