/*
 * Specializes the generic control-management view model for TamKontrolle records without adding
 * members.
 */
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Tam
{
    public class ManageTamKontrolleViewModel : ManageKontrolleBaseViewModel<TamKontrolle>
    {
        public ManageTamKontrolleViewModel(IManageKontrolleBaseView view) : base(view)
        {
        }
    }
}
