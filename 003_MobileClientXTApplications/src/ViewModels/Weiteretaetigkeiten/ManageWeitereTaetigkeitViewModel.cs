/*
 * Management view model for WeitereTaetigkeit items; it adds nothing to its base class and only
 * passes the view on.
 */
using MobileClientXT.Applications.Views.Weiteretaetigkeiten;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten
{
    public class ManageWeitereTaetigkeitViewModel : ManagementBaseViewModel<WeitereTaetigkeit>
    {
        public ManageWeitereTaetigkeitViewModel(IManageWeitereTaetigkeitView view) : base(view)
        {
        }
    }
}
