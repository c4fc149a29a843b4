/*
 * Handles the management view for FmKontrolle records. The constructor takes the repository from
 * the MEF container and sets it as the base Repository. Setup creates the management view model
 * only once, guarded by IsSetup, and does so before the base setup runs. After an element is
 * selected, the load options name only the attached documents and the risk assessment result. The
 * risk-assessment check returns false for any selected element that is neither OPEN nor UpdateNew,
 * and otherwise defers to the base rule.
 */
using System.Linq.Expressions;
using MobileClientXT.Applications.ViewModels.Kontrolle.Fm;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Applications.ViewTypes;
using System.Windows;
using MobileClientXT.ExtensionInterface;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using MobileClientXT.Persistence;

using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers.Fm
{
    public class ManageFmKontrolleController : ManageKontrolleBaseController<FmKontrolle>
    {
        private readonly IFmKontrolleRepository fmKontrolleRepository;

        public ManageFmKontrolleController(CompositionContainer container)
            : base(container)
        {
            fmKontrolleRepository = container.GetExportedValue<IFmKontrolleRepository>();
            this.Repository = fmKontrolleRepository;
        }

        public override void Setup()
        {
            if (!IsSetup)
            {
                // The view model is assigned before base.Setup is called, so it is already set
                // while the base setup runs; IsSetup then makes later calls do nothing.
                ManagementBaseViewModel = ViewFactoryService.CreateViewWithViewModel<ManageFmKontrolleViewModel>();
                base.Setup();
                IsSetup = true;
            }
        }

        protected override MemberLoadOptions<FmKontrolle> AfterElementSelectedLoadOptions()
        {
            MemberLoadOptions<FmKontrolle> result = new MemberLoadOptions<FmKontrolle>();
            // Only these two members are registered on the options, each as an exclusive member.
            result.AddExclusiveMember(i => i.AttachedDocuments);
            result.AddExclusiveMember(i => i.RiskAssessmentResult);
            return result;
        }

        protected override bool IsDocumentNewRiskAssessment()
        {
            // Example: a selected element in any state other than OPEN or UpdateNew gives false at
            // once; with no selection, or in either of those two states, the base decides.
            if (ManagementBaseViewModel.SelectedElement != null &&
                ManagementBaseViewModel.SelectedElement.State != MutableState.OPEN &&
                ManagementBaseViewModel.SelectedElement.State != MutableState.UpdateNew)
            {
                return false;
            }

            return base.IsDocumentNewRiskAssessment();
        }
    }
}
