/*
 * Specializes the generic sampling-management view model for FmProbenahme records without adding
 * members.
 */
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Probenahme.Fm
{
    public class ManageFmProbenahmeViewModel : ManageProbenahmeBaseViewModel<FmProbenahme>
    {
        public ManageFmProbenahmeViewModel(IManageProbenahmeBaseView view) : base(view)
        {
        }
    }
}
