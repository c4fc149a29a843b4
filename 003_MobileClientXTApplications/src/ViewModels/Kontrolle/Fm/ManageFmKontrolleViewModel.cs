/*
 * Binds the generic manage view model to FmKontrolle and passes the view through, adding nothing
 * of its own.
 */
using MobileClientXT.Domain;

using MobileClientXT.Applications.Views.Kontrolle;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Fm
{
    public class ManageFmKontrolleViewModel : ManageKontrolleBaseViewModel<FmKontrolle>
    {
        public ManageFmKontrolleViewModel(IManageKontrolleBaseView view)
            : base(view)
        {
        }
    }
}
