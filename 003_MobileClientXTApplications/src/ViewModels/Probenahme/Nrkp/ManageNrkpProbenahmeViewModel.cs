/*
 * Closes ManageProbenahmeBaseViewModel over NrkpProbenahme and adds nothing; the view passes
 * unchanged to the base constructor.
 */
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Domain;
using System.Waf.Applications;

namespace MobileClientXT.Applications.ViewModels.Probenahme.Nrkp
{
    public class ManageNrkpProbenahmeViewModel : ManageProbenahmeBaseViewModel<NrkpProbenahme>
    {
        public ManageNrkpProbenahmeViewModel(IManageProbenahmeBaseView view) :
            base(view)
        { }
    }
}
