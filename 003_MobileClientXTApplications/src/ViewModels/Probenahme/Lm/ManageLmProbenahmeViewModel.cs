/*
 * Specializes the generic sampling-management view model for LmProbenahme records without adding
 * members.
 */
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Probenahme.Lm
{
    public class ManageLmProbenahmeViewModel : ManageProbenahmeBaseViewModel<LmProbenahme>
    {
        public ManageLmProbenahmeViewModel(IManageProbenahmeBaseView view) : base(view)
        {
        }
    }
}
