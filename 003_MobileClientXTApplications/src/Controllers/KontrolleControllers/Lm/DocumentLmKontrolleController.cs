/*
 * Drives the documentation workflow for an LmKontrolle. The constructor resolves the repository,
 * makes it the base Repository and runs the Initialize steps for each section. New builds a record
 * prefilled from a Betrieb and its operator. PrepareDocumentationKontrolle runs the base
 * preparation, then prepares each section in a fixed order, and finally prefills from the last
 * risk assessment result. GetAvailableAttachments creates the attachment handler, and every other
 * attachment method delegates to that handler, so GetAvailableAttachments has to run before them.
 * The labeling-position members in the last region all throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using MobileClientXT.Applications.ViewModels.Kontrolle.Lm;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.ExtensionInterface;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers.Lm
{
    public class DocumentLmKontrolleController : DocumentKontrolleBaseController<LmKontrolle>
    {
        private readonly ILmKontrolleRepository lmKontrolleRepository;
        /// <summary>
        /// Replaced with a new handler on each call to GetAvailableAttachments; the attachment
        /// methods below use whichever handler was created last.
        /// </summary>
        private AttachmentHandler<LmKontrolle> attachmentHandler;

        public DocumentLmKontrolleController(CompositionContainer container)
            : base(container)
        {
            this.lmKontrolleRepository = container.GetExportedValue<ILmKontrolleRepository>();

            this.Repository = lmKontrolleRepository;
            this.InitializeTermine();

            this.InitializeBasisDatenA();
            this.InitializeBasisDatenB();
            this.InitializeCheckLists();
            this.InitializeKontrollpunkte();
            this.InitializeMassnahmen();
            this.IntitalizePrintPreview();
            this.InitializeAttachments();
        }

        public override LmKontrolle New(Betrieb betrieb)
        {
            LmKontrolle lmKontrolle = new LmKontrolle();
            // The phone number is copied from the Betrieb without any check, while the operator
            // fields below are filled only when a Betreiber exists.
            lmKontrolle.VerantwortlicherTelefon = betrieb.Telefon;

            if (betrieb.Betreiber != null)
            {
                // Each operator field is copied only when its source is non-empty, so an empty
                // source leaves the new record's value untouched.
                if (!String.IsNullOrEmpty(betrieb.Betreiber.CommonAddress.Bezeichnung)) 
                    lmKontrolle.GewerbeBezeichnung = betrieb.Betreiber.CommonAddress.Bezeichnung;

                // The address is set only when both parts are present. For example, "Hauptstr. 1"
                // and "12345 Ort" give "Hauptstr. 1, 12345 Ort"; if either part is empty, nothing
                // is set.
                if (!String.IsNullOrEmpty(betrieb.Betreiber.CommonAddress.StrasseHausnummer) &&
                    !String.IsNullOrEmpty(betrieb.Betreiber.CommonAddress.PlzOrt))
                    lmKontrolle.GewerbetreibenderWohnanschrift = betrieb.Betreiber.CommonAddress.StrasseHausnummer + ", " +
                                                             betrieb.Betreiber.CommonAddress.PlzOrt;

                if (!String.IsNullOrEmpty(betrieb.Betreiber.CommonAddress.Telefon)) 
                    lmKontrolle.GewerbetreibenderTelefon = betrieb.Betreiber.CommonAddress.Telefon;
            }

            return lmKontrolle;
        }

        public override void SetupBasisDatenAViewModel()
        {
            DocumentKontrolleBaseDatenAViewModel =
               ViewFactoryService.CreateViewWithViewModel<DocumentLmKontrolleDatenAViewModel>();
        }

        public override void SetupBasisDatenBViewModel()
        {
            DocumentKontrolleBaseDatenBViewModel =
               ViewFactoryService.CreateViewWithViewModel<DocumentLmKontrolleDatenBViewModel>();
        }

        public override void SetupKontrollpunkteViewModel()
        {
            DocumentKontrolleBasePunktViewModel = ViewFactoryService.CreateViewWithViewModel<DocumentLmKontrollPunktViewModel>();
        }

        public override void SetupChecklistsViewModel()
        {
            DocumentKontrolleBaseChecklistViewModel = ViewFactoryService.CreateViewWithViewModel<DocumentLmKontrolleChecklistViewModel>();
        }

        /// <summary>
        /// Every Kontrollpunkt is accepted for prefill, with no filtering.
        /// </summary>
        public override bool AllowKontrollPunktForPrefill(KontrollPunktBase kp)
        {
            return true;
        }

        public override void PrepareDocumentationKontrolle(Betrieb betrieb, bool isNew = false)
        {
            // The base preparation runs first, followed by the section steps in this order; the
            // isNew flag is passed only to the steps that take it.
            base.PrepareDocumentationKontrolle(betrieb, isNew);

            PrepareTermine(betrieb);
            PrepareBasisDatenA(betrieb);
            PrepareKontrollpunkte(betrieb, isNew);
            PrepareChecklists(betrieb, isNew);
            PrepareMassnahmen(betrieb);

            PrepareBasisDatenB(isNew);
            PrepareAttachments(isNew);
            PreparePrintPreview(isNew);
            // Prefilling from the last risk assessment result runs last, after every section has
            // been prepared for Current.
            PrefillWithLastRiskassessmentresult(this.Current, betrieb);
        }

        protected override void PrepareBasisDatenB(bool isNew)
        {
            ((DocumentLmKontrolleDatenBViewModel)DocumentKontrolleBaseDatenBViewModel).ProduktklasseCatalog =
              catalogEntryRepository.ListAll<ProduktklasseMarktkontrolleCatalogEntry>(CatalogOrder.coName);

            base.PrepareBasisDatenB(isNew);
        }


        public override List<AvailableAttachmentViewType> GetAvailableAttachments()
        {
            try
            {
                // The handler is built from the KontrolleAttachments list in the license's
                // Fachbereich settings, for Current. It receives the negation of IsNew, together
                // with the default validity-changed handler.
                this.attachmentHandler = new AttachmentHandler<LmKontrolle>(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrolleAttachments,
                                                                            ExtensionManager, Container, this.Current, !ControllerState.IsNew,
                                                                            this.DefaultAttachmentValidityChangedEventHandler, configurationService);

                var attachmentList = this.attachmentHandler.CreateAvailAttachmentEntries(ControllerState.IsNew);

                return attachmentList;

            }
            catch (Exception e)
            {
                // On any exception, the message and stack trace are logged, a localized error is
                // shown, and null is returned instead of a list.
                logger.Error("Loading Extension failed (20140228130519): {0},{1}", e.Message, e.StackTrace);

                MessageWindowService.ShowErrorMessage(i18N.Loc("Error_FormFail_Caption"),
                                               i18N.Loc("Error_FormFail"));

                return null;
            }
        }

        public override LmKontrolle BindAttachmentResult(LmKontrolle kontrolle, List<AvailableAttachmentViewType> availableAttachmentList)
        {
            // This and the following attachment methods rely on the handler created in
            // GetAvailableAttachments.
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

        public override void SetAttachmentValues(LmKontrolle kontrolle, string attachmentId)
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

        public override Tuple<List<LmKontrolle>, Func<string, LmKontrolle>> ProvideLastValidInstances(Betrieb betrieb)
        {
            // Keeps only the OPEN records returned by ListByBetriebMitVerstoss for the Betrieb,
            // with the latest StartTime first. The tuple pairs this list with a lookup that
            // queries the repository by id each time it is invoked.
            var probenahmenList = lmKontrolleRepository.ListByBetriebMitVerstoss(betrieb).Where(lmk => (lmk).State == MutableState.OPEN).OrderByDescending(lmk => lmk.StartTime).ToList();

            return new Tuple<List<LmKontrolle>, Func<string, LmKontrolle>>(probenahmenList, id => lmKontrolleRepository.FindById(id));
        }

        public override List<ReportViewType> ProvideReportInfo()
        {
            // For each report id configured in the Fachbereich settings, the report is looked up.
            // Ids with no result and reports of class FmReport are dropped, and each remaining
            // report is wrapped with the IsNew flag.
            return ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrolleReports.Select(reportId =>
                new
                {
                    reportId,
                    repInfo = ReportManager.ReportExists(reportId)
                })
            .Where(a => (a.repInfo != null && a.repInfo.DocumentClass != AttachedDocumentClass.FmReport))
            .Select(a => new ReportViewType(a.repInfo, null, null, ControllerState.IsNew)).ToList();
        }

        public override void PreprocessViewModels()
        {
            // Only new records get a preselected Kontrollart. The code from the user settings is
            // tried first, then the fixed code "010101"; if neither matches a catalog entry, the
            // selection is null.
            if (ControllerState.IsNew)
            {
                this.DocumentKontrolleBaseDatenAViewModel.SelectedKontrollart = this.DocumentKontrolleBaseDatenAViewModel.KontrollartenCatalog.FirstOrDefault(x => string.Equals(x.Code, configurationService.GetFbUserSettings().PreselectKontrollartCode)) ?? this.DocumentKontrolleBaseDatenAViewModel.KontrollartenCatalog.FirstOrDefault(x => string.Equals(x.Code, "010101"));
            }
        }

		#region other Abstract methods not yet applicable

		/// <summary>
		/// Any call to a member in this region throws NotSupportedException.
		/// </summary>
		protected override DocumentKennzeichnungsKontrolleBaseViewModel ProvideKennzeichnungsKontrolleBaseViewModel()
		{
			throw new NotSupportedException();
		}

		protected override KennzeichnungsKontrollPositionBaseViewType CloneKennzeichnungsKontrollPositionBaseViewType(KennzeichnungsKontrollPositionBaseViewType copySource)
		{
			throw new NotSupportedException();
		}

		protected override KennzeichnungsKontrollPositionBaseViewType ProvideKennzeichnungsKontrollPosViewType()
		{
			throw new NotSupportedException();
		}

		protected override IEnumerable<ProbenahmeBase> ProvideCorrespondingKkpProben()
		{
			throw new NotSupportedException();
		}

		protected override void AddKennzeichnungsKontrollPositionBasedOnProbenahme(ProbenahmeBase Probenahme)
		{
			throw new NotSupportedException();
		}

		protected override void AddKennzeichnungsKontrollPositonBasedOnSortiment(SortimentsPositionBase sortimentsPosition)
		{
			throw new NotSupportedException();
		}


	    protected override void ResetKkpArt(KennzeichnungsKontrollPositionBaseViewType current)
	    {
	        throw new NotSupportedException();
	    }

	    #endregion

	}
}
