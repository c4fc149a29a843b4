/*
 * Specializes the generic probenahme management controller for HygProbenahme. It takes the Hyg
 * repository from the composition container and hands it to the base. It builds its own management
 * view model once and names the related members to load after a selection. Commands, perspectives
 * and the copy and documentation flow all come from ManageProbenahmeBaseController.
 */
#region Using Directaives

using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq.Expressions;
using System.Waf.Applications;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Domain;
using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation;
using MobileClientXT.Applications.ViewModels.Probenahme.Hyg;
using WPFLocalizeExtension.Extensions;
using Action = System.Action;

#endregion

namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers.Hyg
{
    public class ManageHygProbenahmeController : ManageProbenahmeBaseController<Domain.HygProbenahme>
    {
        #region Variables & Properties

        private readonly IHygProbenahmeRepository hygProbenahmeRepository;

        #endregion

        #region Initialization

        public ManageHygProbenahmeController(CompositionContainer container) : base(container)
        {
            // The repository is resolved from the container and also assigned to the base's
            // Repository, so the base class works against the same instance.
            this.hygProbenahmeRepository = container.GetExportedValue<IHygProbenahmeRepository>();
            Repository = this.hygProbenahmeRepository;
        }

        public override void Setup()
        {
            // Run calls Setup every time it starts, so IsSetup makes only the first call create
            // the view model and wire the base commands.
            if (IsSetup == false)
            {
                // Must be assigned before base.Setup, which casts ManagementBaseViewModel and
                // writes the copy, picture and file commands onto it; an unset model would make
                // that cast null.
                ManagementBaseViewModel = ViewFactoryService.CreateViewWithViewModel<ManageHygProbenahmeViewModel>();
                base.Setup();
                IsSetup = true;
            }
        }
        #endregion

        #region Delete methods

        /// <summary>
        /// Editing is allowed for every Hyg entry without any per-item check.
        /// </summary>
        protected override bool CanEditQuery(Domain.HygProbenahme taetigkeit)
        {
            return true;
        }
        #endregion
        #region other methods

        /// <summary>
        /// Passes AttachedDocuments and BezugsQuellen to AddExclusiveMember in the load options
        /// returned to the base for the selected element.
        /// </summary>
        protected override MemberLoadOptions<HygProbenahme> AfterElementSelectedLoadOptions()
        {
            return new MemberLoadOptions<HygProbenahme>().AddExclusiveMember(i => i.AttachedDocuments).AddExclusiveMember(i=>i.BezugsQuellen);
        }

       
        #endregion
    }
}
