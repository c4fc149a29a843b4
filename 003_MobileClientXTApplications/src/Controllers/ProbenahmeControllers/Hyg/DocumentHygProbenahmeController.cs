/*
 * Adapts the generic sampling-documentation controller to HygProbenahme records. The constructor
 * pulls the repository and number provider from the composition container and takes the form
 * identifier from the license's department settings. The overrides supply cloning and localized
 * headings.
 */
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers.Hyg
{
    public class DocumentHygProbenahmeController : DocumentProbenahmeBaseController<HygProbenahme>
    {
        private readonly IHygProbenahmeRepository hygProbenahmeRepository;

        public DocumentHygProbenahmeController(
            CompositionContainer container) : base(container)
        {
            hygProbenahmeRepository = container.GetExportedValue<IHygProbenahmeRepository>();
            FormIdentifier = ConfigurationService.GetLicenseInfo().GetFachbereichSettings().HygProbenahmeForm;
            // The inherited Repository gets the same instance as the typed field.
            Repository = hygProbenahmeRepository;
            // The shared INumberProvider is used only when the settings are LmFachbereichSettings
            // with IsProbenahmeSettingsGlobal set. Any other settings type, or that flag being
            // false, selects IHygNumberProvider.
            numberProvider = ConfigurationService.GetLicenseInfo().GetFachbereichSettings() is LmFachbereichSettings fbLm && fbLm.IsProbenahmeSettingsGlobal
                ? container.GetExportedValue<INumberProvider>()
                : container.GetExportedValue<IHygNumberProvider>();
        }

        protected override HygProbenahme Clone(HygProbenahme baseObject)
        {
            // Delegates to the entity's own Clone.
            return baseObject.Clone();
        }

        protected override string GetProcessHeadingEdit()
        {
            return i18N.Loc("HeadingEditHyg");
        }

        protected override string GetProcessHeadingNew()
        {
            return i18N.Loc("HeadingNewHyg");
        }

        protected override void SetupFinishedPage(
            HygProbenahme result,
            ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel,
            DocumentOutputSettingsController documentOutputSettingsController)
        {
            base.SetupFinishedPage(
                result,
                processStepFinishDocumentationViewModel,
                documentOutputSettingsController);

            // This assignment runs after the base setup, so this heading is the one left on the
            // view model.
            processStepFinishDocumentationViewModel.Heading = i18N.Loc("ProbenahmeHeadingHyg");
        }
    }
}
