/*
 * Runs the documentation of a feed inspection by filling the hooks of the generic inspection
 * controller with feed-specific view models, repository queries and labelling-check logic. The
 * constructor takes the feed repository from the container, makes it the base Repository and
 * initializes each documentation section. PrepareDocumentationKontrolle then fills these sections
 * for one business. The attachment methods all delegate to one AttachmentHandler, which
 * GetAvailableAttachments builds from the licensed attachment list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using MobileClientXT.Applications.ViewModels.Kontrolle.Fm;
using MobileClientXT.Applications.ViewTypes.Fm;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.ExtensionInterface;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers.Fm
{
    /// <summary>
    /// Documents a feed inspection across base data, dates, control points, checklists, labelling
    /// check, measures, attachments and print preview.
    /// </summary>
    public class DocumentFmKontrolleController : DocumentKontrolleBaseController<FmKontrolle>
    {
        /// <summary>
        /// Serves as the base Repository and also answers the prefill query in
        /// ProvideLastValidInstances.
        /// </summary>
        private readonly IFmKontrolleRepository fmKontrolleRepository;
        /// <summary>
        /// Null until GetAvailableAttachments runs; every attachment method below dereferences it,
        /// so it must run first and must not have failed before the assignment.
        /// </summary>
        private AttachmentHandler<FmKontrolle> attachmentHandler;

        public DocumentFmKontrolleController(CompositionContainer container)
            : base(container)
        {
            this.fmKontrolleRepository = container.GetExportedValue<IFmKontrolleRepository>();

            this.Repository = fmKontrolleRepository;
            this.InitializeTermine();

            this.InitializeBasisDatenA();
            this.InitializeBasisDatenB();
            this.InitializeCheckLists();
            this.InitializeKontrollpunkte();
            this.InitializeMassnahmen();
            this.InitializeKennzeichnungsKontrolle();
            this.IntitalizePrintPreview();
            this.InitializeAttachments();
        }

        /// <summary>
        /// A new feed inspection starts empty; the business data is shown from the business itself.
        /// </summary>
        public override FmKontrolle New(Betrieb betrieb)
        {
            // The business argument is not used, so the new instance carries no business data of
            // its own.
            return new FmKontrolle();
        }

        public override void SetupBasisDatenAViewModel()
        {
            DocumentKontrolleBaseDatenAViewModel =
               ViewFactoryService.CreateViewWithViewModel<DocumentFmKontrolleDatenAViewModel>();
        }

        public override void SetupBasisDatenBViewModel()
        {
            DocumentKontrolleBaseDatenBViewModel =
               ViewFactoryService.CreateViewWithViewModel<DocumentFmKontrolleDatenBViewModel>();
        }

        public override void SetupKontrollpunkteViewModel()
        {
            DocumentKontrolleBasePunktViewModel = ViewFactoryService.CreateViewWithViewModel<DocumentFmKontrollPunktViewModel>();
        }

        public override void SetupChecklistsViewModel()
        {
            DocumentKontrolleBaseChecklistViewModel = ViewFactoryService.CreateViewWithViewModel<DocumentFmKontrolleChecklistViewModel>();
        }

        /// <summary>
        /// Every control point type may be prefilled for feed inspections.
        /// </summary>
        public override bool AllowKontrollPunktForPrefill(KontrollPunktBase kp)
        {
            // Returns true for any point, without checking its type.
            return true;
        }

        public override void PrepareDocumentationKontrolle(Betrieb betrieb, bool isNew = false)
        {
            // The base preparation runs first; the section preparations follow in a fixed
            // sequence.
            base.PrepareDocumentationKontrolle(betrieb, isNew);

            PrepareTermine(betrieb);
            PrepareBasisDatenA(betrieb);
            // The free orders (catalog aFreieAuftraege_FM) are offered on page A; the chosen order
            // builds the Aktenzeichen and is stored as the Kontrolle's AuftragId.
            ((DocumentFmKontrolleDatenAViewModel)DocumentKontrolleBaseDatenAViewModel).FreieAuftraege =
                new ObservableCollection<FreierAuftragCatalogEntry>(catalogEntryRepository.ListAll<FreierAuftragCatalogEntry>(CatalogOrder.coPosition, true));
            PrepareKontrollpunkte(betrieb, isNew);
            PrepareChecklists(betrieb, isNew);
            PrepareMassnahmen(betrieb);
            PrepareKennzeichnungsKontrolle(betrieb, isNew);

            PrepareBasisDatenB(isNew);
            PrepareAttachments(isNew);
            PreparePrintPreview(isNew);
            // Runs last and receives this.Current, the inspection the base preparation left in
            // place.
            PrefillWithLastRiskassessmentresult(this.Current, betrieb);
        }

        public override List<AvailableAttachmentViewType> GetAvailableAttachments()
        {
            try
            {
                // The !ControllerState.IsNew argument tells the handler whether it opens an
                // existing inspection.
                this.attachmentHandler = new AttachmentHandler<FmKontrolle>(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrolleAttachments,
                                                                            ExtensionManager, Container, this.Current, !ControllerState.IsNew,
                                                                            this.DefaultAttachmentValidityChangedEventHandler, configurationService);

                var attachmentList = this.attachmentHandler.CreateAvailAttachmentEntries(ControllerState.IsNew);

                return attachmentList;

            }
            catch (Exception e)
            {
                // Any failure, either while building the handler or while listing the entries, is
                // logged and shown to the user.
                logger.Error("Loading Extension failed (20140228130519): {0},{1}", e.Message, e.StackTrace);

                MessageWindowService.ShowErrorMessage(i18N.Loc("Error_FormFail_Caption"),
                                               i18N.Loc("Error_FormFail"));

                // Callers get null rather than an empty list when loading fails.
                return null;
            }
        }

        public override FmKontrolle BindAttachmentResult(FmKontrolle kontrolle, List<AvailableAttachmentViewType> availableAttachmentList)
        {
            return attachmentHandler.GetAttachmentResult(kontrolle, availableAttachmentList);
        }

        public override int GetAttachementPageCount(string attachmentId)
        {
            return attachmentHandler.GetAttachmentPageCount(attachmentId);

        }

        public override object GetAttachementView(int pageno, string attachmentId)
        {
            return attachmentHandler.GetAttachmentView(pageno, attachmentId);

        }

        public override void SetAttachmentValues(FmKontrolle kontrolle, string attachmentId)
        {
            attachmentHandler.SetAttachmentValues(kontrolle, attachmentId);
        }

        public override void SetAttachmentAccount(Account account, string attachmentId)
        {
            attachmentHandler.SetAttachmentAccount(account, attachmentId);
        }

        public override void InvokeExitActionsForAttachment(int pageno, string attachmentId)
        {
            attachmentHandler.InvokeExitActionsForAttachment(pageno, attachmentId);
        }

        public override List<AttachedDocument> GetAttachedDocumentsForAttachment(string attachmentId)
        {
            return attachmentHandler.GetAttachedDocuments(attachmentId);
        }

        public override Tuple<List<FmKontrolle>, Func<string, FmKontrolle>> ProvideLastValidInstances(Betrieb betrieb)
        {
            // Only inspections with a violation that are still OPEN are offered, newest StartTime
            // first. SelectPrefillKontrolleInstance shows the NichtVorbelegbar message when this
            // list is empty.
            var probenahmenList = fmKontrolleRepository.ListByBetriebMitVerstoss(betrieb).Where(fmk => (fmk).State == MutableState.OPEN).OrderByDescending(fmk => fmk.StartTime).ToList();

            // The second item loads the full instance by id only when the user picks one from the
            // list.
            return new Tuple<List<FmKontrolle>, Func<string, FmKontrolle>>(probenahmenList, id => fmKontrolleRepository.FindById(id));
        }

        /// <summary>
        /// Example: licensed ids A and B, where ReportExists returns null for B, give a single
        /// ReportViewType for A.
        /// </summary>
        public override List<ReportViewType> ProvideReportInfo()
        {
            // Licensed report ids that do not exist are skipped.
            return ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrolleReports.Select(reportId =>
                new
                {
                    reportId,
                    repInfo = ReportManager.ReportExists(reportId)
                })
            .Where(a => a.repInfo != null)
            .Select(a => new ReportViewType(a.repInfo, null, null, ControllerState.IsNew)).ToList();
        }

        public override void PreprocessViewModels()
        {
            if (ControllerState.IsNew)
            {
                // For a new inspection the Kontrollart whose code equals the user's preselect
                // setting is chosen. If no catalog entry matches, the entry with code "010101" is
                // used, and the result is null if that is missing too.
                this.DocumentKontrolleBaseDatenAViewModel.SelectedKontrollart = this.DocumentKontrolleBaseDatenAViewModel.KontrollartenCatalog.FirstOrDefault(x => string.Equals(x.Code, configurationService.GetFbUserSettings().PreselectKontrollartCode)) ?? this.DocumentKontrolleBaseDatenAViewModel.KontrollartenCatalog.FirstOrDefault(x => string.Equals(x.Code, "010101"));
            }
        }

        #region Kennzeichnungskontrolle

        protected override DocumentKennzeichnungsKontrolleBaseViewModel ProvideKennzeichnungsKontrolleBaseViewModel()
        {
            return ViewFactoryService.CreateViewWithViewModel<DocumentFmKennzeichnungsKontrolleViewModel>();
        }

        /// <summary>
        /// A new, separate position with the labelling data of the source; the link to a sample
        /// and to a control point is not copied.
        /// </summary>
        protected override KennzeichnungsKontrollPositionBaseViewType CloneKennzeichnungsKontrollPositionBaseViewType(KennzeichnungsKontrollPositionBaseViewType copySource)
        {
            // Throws InvalidCastException if the source is not the feed position type.
            var source = (FmKennzeichnungsKontrollPositionViewType)copySource;
            // Creating the copy through ProvideKennzeichnungsKontrollPosViewType gives it its own
            // AfterInvArtChangedAction handler.
            var copy = (FmKennzeichnungsKontrollPositionViewType)ProvideKennzeichnungsKontrollPosViewType();
            copy.HandelsBezeichnung = source.HandelsBezeichnung;
            copy.SortimentsPosition = source.SortimentsPosition;
            copy.FuttermittelArt = source.FuttermittelArt;
            copy.HerkunftsLand = source.HerkunftsLand;
            copy.Hersteller = source.Hersteller;
            copy.HerstellerCustomText = source.HerstellerCustomText;
            copy.InverkehrbringerArt = source.InverkehrbringerArt;
            copy.Inverkehrbringer = source.Inverkehrbringer;
            copy.InverkehrbringerCustomText = source.InverkehrbringerCustomText;
            copy.IsNichtProduktbegleitend = source.IsNichtProduktbegleitend;
            copy.Anzahl = source.Anzahl;
            copy.IdentPartie = source.IdentPartie;
            copy.LiefernachweisNr = source.LiefernachweisNr;
            copy.Mhd = source.Mhd;
            return copy;
        }

        protected override KennzeichnungsKontrollPositionBaseViewType ProvideKennzeichnungsKontrollPosViewType()
        {
            // The cast requires the labelling view model field to hold the feed variant.
            var viewModel = (DocumentFmKennzeichnungsKontrolleViewModel)documentKennzeichnungsKontrolleViewModel;
            // Each new position reports changes of its Inverkehrbringer type back to the labelling
            // view model.
            return new FmKennzeichnungsKontrollPositionViewType { AfterInvArtChangedAction = viewModel.HandleKennzPosInvArtChanged };
        }

        /// <summary>
        /// The open feed samples of the business.
        /// </summary>
        protected override IEnumerable<ProbenahmeBase> ProvideCorrespondingKkpProben()
        {
            // Uses CurrentBetrieb rather than a parameter and keeps only samples in state OPEN.
            return Container.GetExportedValue<IFmProbenahmeRepository>()
                .ListByBetriebAndStateWithMemberLoadOptions(CurrentBetrieb, new[] { MutableState.OPEN })
                .Cast<ProbenahmeBase>();
        }

        protected override void AddKennzeichnungsKontrollPositionBasedOnProbenahme(ProbenahmeBase Probenahme)
        {
            var fmProbenahme = (FmProbenahme)Probenahme;
            var kkp = (FmKennzeichnungsKontrollPositionViewType)ProvideKennzeichnungsKontrollPosViewType();
            // Unlike a cloned position, this one keeps its link to the sample it was built from.
            kkp.Probenahme = fmProbenahme;
            kkp.HandelsBezeichnung = fmProbenahme.FuttermittelBezeichnung;
            kkp.FuttermittelArt = fmProbenahme.FuttermittelArt;
            // The sample's HerkunftsStaat becomes the position's HerkunftsLand, and its PartieId
            // becomes the IdentPartie below.
            kkp.HerkunftsLand = fmProbenahme.HerkunftsStaat;
            kkp.IdentPartie = fmProbenahme.PartieId;
            documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.Add(kkp);
        }

        protected override void AddKennzeichnungsKontrollPositonBasedOnSortiment(SortimentsPositionBase sortimentsPosition)
        {
            var kkp = (FmKennzeichnungsKontrollPositionViewType)ProvideKennzeichnungsKontrollPosViewType();
            kkp.SortimentsPosition = sortimentsPosition;
            kkp.HandelsBezeichnung = sortimentsPosition.Bezeichnung;
            // Only feed assortment positions carry a feed type; for any other assortment position
            // FuttermittelArt stays unset and only the name is copied.
            var fmSortimentsPosition = sortimentsPosition as FmSortimentsPosition;
            if (fmSortimentsPosition != null)
            {
                kkp.FuttermittelArt = fmSortimentsPosition.FuttermittelArt;
            }
            documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.Add(kkp);
        }

        /// <summary>
        /// Clears the feed type of a position that is removed, so its link to a control point is
        /// undone.
        /// </summary>
        protected override void ResetKkpArt(KennzeichnungsKontrollPositionBaseViewType current)
        {
            var fmKkp = current as FmKennzeichnungsKontrollPositionViewType;
            // Positions that are not the feed type are left unchanged.
            if (fmKkp != null)
            {
                fmKkp.FuttermittelArt = null;
            }
        }

        #endregion
	}
}
