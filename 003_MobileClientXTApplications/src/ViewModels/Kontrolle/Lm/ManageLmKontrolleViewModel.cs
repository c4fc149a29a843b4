/*
 * Ties the generic Kontrolle management view model to LmKontrolle, adding nothing beyond passing
 * the view to the base.
 */
using MobileClientXT.Domain;
using MobileClientXT.Applications.Views.Kontrolle;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Lm
{
    public class ManageLmKontrolleViewModel : ManageKontrolleBaseViewModel<Domain.LmKontrolle>
    {
        #region Initialization

        public ManageLmKontrolleViewModel(IManageKontrolleBaseView view) : base(view) { }
        #endregion
    }
}
