/*
 * Bundles a model binder over KontrolleBase, a flag and two optional callbacks that each receive
 * this BindingInfo. Every property is set only in the constructor.
 */
using System;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
  public class BindingInfo
  {

    /// <summary>
    /// The flag defaults to true and both actions default to null when omitted, so invoking an
    /// action without a null check would throw.
    /// </summary>
    public BindingInfo(IModelBinder<KontrolleBase> viewModel, bool bindNewKontrolleToViewModel = true, Action<BindingInfo> afterBindToViewModelAction = null,
      Action<BindingInfo> beforeAction = null)
    {
      ViewModel = viewModel;
      BindNewKontrolleToViewModel = bindNewKontrolleToViewModel;
      AfterAction = afterBindToViewModelAction;
      BeforeAction = beforeAction;
    }

    public IModelBinder<KontrolleBase> ViewModel { get; private set; }

    public bool BindNewKontrolleToViewModel { get; private set; }

    public Action<BindingInfo> AfterAction { get; private set; }

    public Action<BindingInfo> BeforeAction { get; private set; }
  }
}
