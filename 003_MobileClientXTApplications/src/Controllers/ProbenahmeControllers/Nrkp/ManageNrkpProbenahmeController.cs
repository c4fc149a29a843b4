/*
 * Specializes the generic probenahme management controller for NrkpProbenahme, in the same shape
 * as the Hyg controller. The Nrkp repository is resolved and handed to the base, and the Nrkp
 * management view model is created once in Setup. Editing is always allowed, and selected entries
 * are loaded with AttachedDocuments and BezugsQuellen.
 */
using System.ComponentModel.Composition.Hosting;
using System.Linq.Expressions;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Probenahme.Nrkp;
using MobileClientXT.Domain;
using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers.Nrkp
{
    /// <summary>
    ///      Controller for managing nrkp probenahme
    /// </summary>
    public class ManageNrkpProbenahmeController : ManageProbenahmeBaseController<NrkpProbenahme>
    {
        #region Variables & Properties

        private readonly INrkpProbenahmeRepository nrkpProbenahmeRepository;

        #endregion

        #region Initialization

        public ManageNrkpProbenahmeController(CompositionContainer container) : base(container)
        {
            this.nrkpProbenahmeRepository = container.GetExportedValue<INrkpProbenahmeRepository>();
            // Assigned to the base's Repository so the base class uses this same instance.
            Repository = this.nrkpProbenahmeRepository;
        }

        public override void Setup()
        {
            // IsSetup limits the view model creation and command wiring to the first of the
            // repeated Setup calls made by Run.
            if (IsSetup == false)
            {
                // Assigned before base.Setup, which reads it through ManageProbenahmeViewModel to
                // attach the commands.
                ManagementBaseViewModel = ViewFactoryService.CreateViewWithViewModel<ManageNrkpProbenahmeViewModel>();
                base.Setup();
                IsSetup = true;
            }
        }
        #endregion

        #region Delete methods

        /// <summary>
        /// Returns true for every Nrkp entry.
        /// </summary>
        protected override bool CanEditQuery(NrkpProbenahme taetigkeit)
        {
            return true;
        }
        #endregion
        #region other methods

        protected override MemberLoadOptions<NrkpProbenahme> AfterElementSelectedLoadOptions()
        {
            // Names AttachedDocuments and BezugsQuellen in the load options the base uses after a
            // selection.
            return new MemberLoadOptions<NrkpProbenahme>().AddExclusiveMember(i => i.AttachedDocuments).AddExclusiveMember(i => i.BezugsQuellen);
        }


        #endregion
    }
}
