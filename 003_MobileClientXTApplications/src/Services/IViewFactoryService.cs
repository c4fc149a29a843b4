/*
 * Creates a view together with its ViewModel subtype, or a DynamicObject-based view model,
 * returning the typed instance.
 */
using System.Dynamic;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Services
{
    public interface IViewFactoryService
    {
        TViewModelClass CreateViewWithViewModel<TViewModelClass>() where TViewModelClass : ViewModel;
        TViewModelType CreateForDynamicTypedViewModel<TViewModelType>() where TViewModelType : DynamicObject;
    }
}
