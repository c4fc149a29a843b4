/*
 * Documents an LmProbenahme. The constructor takes the repository and the number provider from the
 * MEF container, and reads the form identifier from the ProbenahmeForm entry of the license's
 * Fachbereich settings. It sets the repository as the base Repository. Cloning is delegated to the
 * entity's own Clone method.
 */
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Probenahme;
using MobileClientXT.Applications.ViewModels.Probenahme.Lm;
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers.Lm
{
    public class DocumentLmProbenahmeController : DocumentProbenahmeBaseController<LmProbenahme>
    {
        private readonly ILmProbenahmeRepository lmProbenahmeRepository;

        public DocumentLmProbenahmeController(CompositionContainer container)
            : base(container)
        {
            lmProbenahmeRepository = container.GetExportedValue<ILmProbenahmeRepository>();
            // The form identifier is read once, at construction, so it reflects the license
            // settings as they are at that moment.
            FormIdentifier = ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm;
            this.Repository = lmProbenahmeRepository;
            numberProvider = container.GetExportedValue<MobileClientXT.ExtensionInterface.Shared.INumberProvider>();
        }

        #region Abstract Methods

        protected override LmProbenahme Clone(LmProbenahme baseObject)
        {
            // The result is exactly what LmProbenahme.Clone returns, with no further changes.
            return baseObject.Clone();
        }

        #endregion

    }
}
