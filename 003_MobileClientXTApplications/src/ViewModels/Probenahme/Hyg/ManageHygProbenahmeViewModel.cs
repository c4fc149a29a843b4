/*
 * Closes ManageProbenahmeBaseViewModel over HygProbenahme and adds nothing; the view passes
 * unchanged to the base constructor.
 */
using MobileClientXT.Domain;
using System.Waf.Applications;
using MobileClientXT.Applications.Views.Probenahme;

namespace MobileClientXT.Applications.ViewModels.Probenahme.Hyg
{
    public class ManageHygProbenahmeViewModel : ManageProbenahmeBaseViewModel<HygProbenahme>
    {
        public ManageHygProbenahmeViewModel(IManageProbenahmeBaseView view) :
            base(view)
        { }
    }
}
