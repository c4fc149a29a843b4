namespace MobileClientXT.Applications.Controllers.ProbenplanControllers
{
  public abstract partial class ManageProbenplanBaseController<TProbenplanType>
  {
    /// <summary>
    /// With the detail view enabled the chosen position is shown in detail first; otherwise it is
    /// handed on to the calling process at once.
    /// </summary>
    private void SelectProbenplanPosition()
    {
      if (GetIsViewProbenplanDetail())
      {
        ExecuteForwardTransition(showProbenplanPositionDetailViewTransition);
      }
      else
      {
        ContinueWithProbenplanPosition();
      }
    }

    /// <summary>
    /// Function of the detail transition: loads the chosen position with its details into the
    /// detail view.
    /// </summary>
    private object ShowProbenplanPositionDetailView(object param)
    {
      probenplanPositionDetailViewModel.SelectedProbenplanPosition =
        LoadDetailsForView(manageProbenplanPositionViewModel.SelectedProbenplanPosition as TProbenplanType, probenplanPositionDetailViewModel);
      return null;
    }
  }
}
