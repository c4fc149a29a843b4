/*
 * Manages LmProbenahme records through the shared base controller. The constructor takes the
 * repository from the MEF container and passes it to the base. Setup builds the view once, and the
 * overrides allow every edit and narrow what loads after a selection.
 */
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.ViewModels.Probenahme.Lm;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers.Lm
{

    public class ManageLmProbenahmeController : ManageProbenahmeBaseController<LmProbenahme>
    {
        private readonly ILmProbenahmeRepository lmProbenahmeRepository;

        public ManageLmProbenahmeController(CompositionContainer container) : base(container)
        {
            lmProbenahmeRepository = container.GetExportedValue<ILmProbenahmeRepository>();
            // Assigned to the inherited Repository, so base-class operations use this same
            // instance.
            Repository = lmProbenahmeRepository;
        }

        public override void Setup()
        {
            // The IsSetup guard makes repeated Setup calls do nothing.
            if (!IsSetup)
            {
                ManagementBaseViewModel = ViewFactoryService.CreateViewWithViewModel<ManageLmProbenahmeViewModel>();
                base.Setup();
                IsSetup = true;
            }
        }

        protected override bool CanEditQuery(LmProbenahme taetigkeit)
        {
            // Every record is editable, and the argument is not inspected.
            return true;
        }

        protected override MemberLoadOptions<LmProbenahme> AfterElementSelectedLoadOptions()
        {
            // After a selection, only AttachedDocuments and BezugsQuellen are requested, as
            // exclusive members.
            return new MemberLoadOptions<LmProbenahme>()
                .AddExclusiveMember(i => i.AttachedDocuments)
                .AddExclusiveMember(i => i.BezugsQuellen);
        }
    }
}
