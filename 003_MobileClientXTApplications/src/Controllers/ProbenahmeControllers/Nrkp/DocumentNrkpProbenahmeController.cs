/*
 * Documentation controller for NrkpProbenahme entries. The constructor takes the Nrkp repository
 * and number provider from the container and reads the form identifier from the licensed
 * Fachbereich settings. The overrides supply cloning, the localized edit and new headings, and the
 * finish-page heading used by the base documentation flow.
 */
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers.Nrkp
{
    /// <summary>
    /// Controller for documenting a Nrkp probenahme
    /// </summary>
    public class DocumentNrkpProbenahmeController : DocumentProbenahmeBaseController<NrkpProbenahme>
    {
        #region Variables & Properties

        private readonly INrkpProbenahmeRepository nrkpProbenahmeRepository;

        #endregion

        public DocumentNrkpProbenahmeController(CompositionContainer container) : base(container)
        {
            this.nrkpProbenahmeRepository = container.GetExportedValue<INrkpProbenahmeRepository>();
            // FormIdentifier comes from NrkpProbenahmeForm, not from the general ProbenahmeForm
            // that the management controller's CanEdit checks.
            FormIdentifier = ConfigurationService.GetLicenseInfo().GetFachbereichSettings().NrkpProbenahmeForm;
            Repository = this.nrkpProbenahmeRepository;
            // numberProvider is inherited, not declared here; for Nrkp it is resolved as the
            // INrkpNumberProvider export.
            numberProvider = container.GetExportedValue<INrkpNumberProvider>();
        }

        protected override NrkpProbenahme Clone(NrkpProbenahme baseObject)
        {
            // Copies are produced by NrkpProbenahme.Clone.
            return baseObject.Clone();
        }

        protected override string GetProcessHeadingEdit()
        {
            // The heading text comes from the i18N key HeadingEditNrkp.
            return i18N.Loc("HeadingEditNrkp");
        }

        protected override string GetProcessHeadingNew()
        {
            // The heading text comes from the i18N key HeadingNewNrkp.
            return i18N.Loc("HeadingNewNrkp");
        }

        protected override void SetupFinishedPage(NrkpProbenahme result,
            ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel,
            DocumentOutputSettingsController documentOutputSettingsController)
        {
            base.SetupFinishedPage(result,
                processStepFinishDocumentationViewModel,
                documentOutputSettingsController);
            // Set after the base call, so the Nrkp heading is the one that remains on the finish
            // page.
            processStepFinishDocumentationViewModel.Heading = i18N.Loc("ProbenahmeHeadingNrkp");
        }        
    }
}
