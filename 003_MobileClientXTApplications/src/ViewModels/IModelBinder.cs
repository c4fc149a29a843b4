/*
 * Copies a model instance into the view model, and back, returning the model.
 */
namespace MobileClientXT.Applications.ViewModels
{
    public interface IModelBinder<TModel>
    {
        void BindToViewModel(TModel instance);
        TModel BindToModel(TModel instance);
    }
}
