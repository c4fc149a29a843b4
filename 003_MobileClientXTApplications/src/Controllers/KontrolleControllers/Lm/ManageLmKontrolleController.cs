/*
 * Specializes the generic Kontrolle management controller for LmKontrolle. The constructor takes
 * ILmKontrolleRepository from the MEF container and hands it to the base as Repository. Setup
 * creates the management view model once, and the load options say which members are fetched after
 * an element is selected.
 */
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.ViewModels.Kontrolle.Lm;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers.Lm
{
    public class ManageLmKontrolleController : ManageKontrolleBaseController<LmKontrolle>
    {
        public ManageLmKontrolleController(CompositionContainer container) : base(container)
        {
            lmKontrolleRepository = container.GetExportedValue<ILmKontrolleRepository>();
            Repository = lmKontrolleRepository;
        }

        #region Dependency Properties

        private readonly ILmKontrolleRepository lmKontrolleRepository;

        #endregion

        public override void Setup()
        {
            if (!IsSetup)
            {
                // The view model is assigned before base.Setup() runs, and IsSetup keeps repeated
                // calls from creating a second view.
                ManagementBaseViewModel = ViewFactoryService.CreateViewWithViewModel<ManageLmKontrolleViewModel>();

                // Inherit initializing
                base.Setup();
                IsSetup = true;
            }
        }

        /// <summary>
        /// AttachedDocuments and RiskAssessmentResult are named as the exclusive members to load
        /// once an element has been selected.
        /// </summary>
        protected override MemberLoadOptions<LmKontrolle> AfterElementSelectedLoadOptions()
        {
            return new MemberLoadOptions<LmKontrolle>()
                .AddExclusiveMember(i => i.AttachedDocuments)
                .AddExclusiveMember(i => i.RiskAssessmentResult);
        }


    }
}
