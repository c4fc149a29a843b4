/*
 * Specializes the generic Kontrolle document controller for TamKontrolle documents. The
 * constructor resolves the TAM repository from the container, hands it to the base as Repository,
 * and runs the section initializers. PrepareDocumentationKontrolle readies every section for a
 * Betrieb and then prefills the current document. The attachmentHandler field is assigned only in
 * GetAvailableAttachments, and every other attachment method delegates to it, so that method has
 * to run before any of them. Reports and earlier transmitted Kontrollen for prefilling come from
 * the license settings and the repository.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewModels.Kontrolle.Tam;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Domain.Reports;
using System;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers.Tam {

	#region class DocumentTamKontrolleController

	public class DocumentTamKontrolleController : DocumentKontrolleBaseController<TamKontrolle> {
		#region fields

		/// <summary>
		/// Kept as its concrete type because ProvideLastValidInstances needs the TAM-specific
		/// ListByBetriebMitVerstoss; the same instance also serves as the base Repository.
		/// </summary>
		private readonly ITamKontrolleRepository tamKontrolleRepository;

		/// <summary>
		/// Der mit der Verwaltung von Anlagen beauftragte AttachmentHandler.
		/// </summary>
		private AttachmentHandler<TamKontrolle> attachmentHandler;
		#endregion

		#region c'tor

		public DocumentTamKontrolleController(CompositionContainer container)
			: base(container) {
			this.tamKontrolleRepository = container.GetExportedValue<ITamKontrolleRepository>();
			// Repository is set before the Initialize steps run.
			Repository = this.tamKontrolleRepository;

			this.InitializeTermine();
			this.InitializeBasisDatenA();
			this.InitializeBasisDatenB();
			this.InitializeCheckLists();
			this.InitializeMassnahmen();
			this.InitializeAttachments();
			this.IntitalizePrintPreview();
		}

		#endregion

		#region public

		/// <summary>
		/// The Betrieb argument is not used; the result is a TamKontrolle with only its default
		/// values.
		/// </summary>
		public override TamKontrolle New(Betrieb betrieb) {
			TamKontrolle retValue = new TamKontrolle();

			return retValue;
		}

		public override void SetupBasisDatenAViewModel() {
			DocumentKontrolleBaseDatenAViewModel = this.ViewFactoryService.CreateViewWithViewModel<DocumentTamKontrolleDatenAViewModel>();
		}

		public override void SetupBasisDatenBViewModel() {
			DocumentKontrolleBaseDatenBViewModel = this.ViewFactoryService.CreateViewWithViewModel<DocumentTamKontrolleDatenBViewModel>();
		}

		public override void SetupChecklistsViewModel() {
			DocumentKontrolleBaseChecklistViewModel = this.ViewFactoryService.CreateViewWithViewModel<DocumentTamKontrolleChecklistViewModel>();
		}

		/// <summary>
		/// Every Kontrollpunkt is accepted for prefilling, with no filter.
		/// </summary>
		public override bool AllowKontrollPunktForPrefill(KontrollPunktBase kp) {
			return true;
		}

		public override void PrepareDocumentationKontrolle(Betrieb betrieb, bool isNew = false) {
			// Base preparation runs first; the section steps follow, and the prefill runs last so
			// it acts on Current once all sections are prepared.
			base.PrepareDocumentationKontrolle(betrieb, isNew);

			this.PrepareTermine(betrieb);
			this.PrepareBasisDatenA(betrieb);
			this.PrepareChecklists(betrieb, isNew);
			this.PrepareMassnahmen(betrieb);
			this.PrepareBasisDatenB(isNew);
			this.PrepareAttachments(isNew);
			this.PreparePrintPreview(isNew);
			this.PrefillWithLastRiskassessmentresult(Current, betrieb);
		}

		public override void PreprocessViewModels() {
			// Runs only for new documents. It looks up the Kontrollart code from the user settings
			// first and falls back to the fixed code; if neither is in the catalog,
			// SelectedKontrollart ends up null.
			if (ControllerState.IsNew) {
				this.DocumentKontrolleBaseDatenAViewModel.SelectedKontrollart = DocumentKontrolleBaseDatenAViewModel.KontrollartenCatalog.FirstOrDefault(x => string.Equals(x.Code, this.configurationService.GetFbUserSettings().PreselectKontrollartCode))
					?? this.DocumentKontrolleBaseDatenAViewModel.KontrollartenCatalog.FirstOrDefault(x => string.Equals(x.Code, "060101")); // Aussendienstkontrolle bzw. Kontrolle
			}
		}

		public override List<AvailableAttachmentViewType> GetAvailableAttachments() {
			try {
				// Replaces any earlier handler. It uses the license's attachment settings and the
				// current document, and passes !IsNew so the handler knows the document already
				// exists.
				this.attachmentHandler = new AttachmentHandler<TamKontrolle>(this.ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrolleAttachments,
					this.ExtensionManager, this.Container, this.Current, !ControllerState.IsNew,
					new MobileClientXT.ExtensionInterface.ViewModelValidityChangedEventHandler(this.DefaultAttachmentValidityChangedEventHandler), configurationService);

				return attachmentHandler.CreateAvailAttachmentEntries(ControllerState.IsNew);
			} catch (Exception e) {
				logger.Error("Loading Extension failed (20140228130519): {0},{1}", e.Message, e.StackTrace);
				this.MessageWindowService.ShowErrorMessage(this.i18N.Loc("Error_FormFail_Caption"), this.i18N.Loc("Error_FormFail"));
				return null;
			}
		}

		public override TamKontrolle BindAttachmentResult(TamKontrolle kontrolle, List<AvailableAttachmentViewType> availableAttachmentList) {
			// Relies on the handler created in GetAvailableAttachments, like the other delegating
			// methods below.
			return this.attachmentHandler.GetAttachmentResult(kontrolle, availableAttachmentList);
		}

		public override int GetAttachementPageCount(string attachmentId) {
			return this.attachmentHandler.GetAttachmentPageCount(attachmentId);
		}

		public override object GetAttachementView(int pageno, string attachmentId) {
			return this.attachmentHandler.GetAttachmentView(pageno, attachmentId);
		}

		public override void SetAttachmentValues(TamKontrolle kontrolle, string attachmentId) {
			this.attachmentHandler.SetAttachmentValues(kontrolle, attachmentId);
		}

		public override void SetAttachmentAccount(Account account, string attachmentId) {
			this.attachmentHandler.SetAttachmentAccount(account, attachmentId);
		}

		public override void InvokeExitActionsForAttachment(int pageno, string attachmentId) {
			this.attachmentHandler.InvokeExitActionsForAttachment(pageno, attachmentId);
		}

		public override List<AttachedDocument> GetAttachedDocumentsForAttachment(string attachmentId) {
			return this.attachmentHandler.GetAttachedDocuments(attachmentId);
		}

		public override Tuple<List<TamKontrolle>, Func<string, TamKontrolle>> ProvideLastValidInstances(Betrieb betrieb) {
			// The first item holds this Betrieb's Kontrollen with a Verstoss that are TRANSMITTED,
			// newest StartTime first. The second item loads a full instance by id, passing null as
			// the second argument.
			return new Tuple<List<TamKontrolle>, Func<string, TamKontrolle>>(
				this.tamKontrolleRepository.ListByBetriebMitVerstoss(betrieb).Where(tamk => tamk.State == MutableState.TRANSMITTED).OrderByDescending(tamk => tamk.StartTime).ToList(),
				(string id) => {
					return this.tamKontrolleRepository.FindById(id, null);
				}
			);
		}

		public override List<ReportViewType> ProvideReportInfo() {

			// For report ids [A, B, C], where B is not found by ReportExists and C has document
			// class adcKontrollBericht, only A becomes a ReportViewType.
			var kontrolleReports = this.ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrolleReports;
			if (kontrolleReports != null) {
				return kontrolleReports
				.Select(reportId => new { reportId = reportId, repInfo = ReportManager.ReportExists(reportId) })
				.Where(a => a.repInfo != null && a.repInfo.DocumentClass != AttachedDocumentClass.adcKontrollBericht)
				.Select(a => new ReportViewType(a.repInfo, null, null, ControllerState.IsNew))
				.ToList();
			}

			// A missing report setting gives an empty list rather than null.
			return new List<ReportViewType>();
		}

		#endregion public

	} // class DocumentTamKontrolleController

	#endregion

} // namespace MobileClientXT.Applications.Controllers.KontrolleControllers.Tam
