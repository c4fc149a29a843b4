/*
 * Declares copying between model and view model in both directions, plus initial-value and
 * copy-preparation hooks.
 */
using MobileClientXT.Domain;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public interface IModelToViewModelBindingProvider<TModel>
    {
        void BindToViewModel(TModel sourceModel);
        void BindToModel(TModel targetModel);

        void InitialValues();
        void PrepareCopyValues();
    }
}
