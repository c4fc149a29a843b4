/*
 * Returns the sampling plan management controller for the active department. Each CreateInstance
 * result is stored in a per-department field, and that field is handed back to CreateInstance on
 * later calls. Under LM the type may be either a plan position type or a sampling type, and null
 * counts as LM.
 */
namespace MobileClientXT.Applications.Controllers.ProbenplanControllers
{
  using System;
  using System.ComponentModel.Composition.Hosting;
  using MobileClientXT.Applications.Controllers.ControllerBase;
  using MobileClientXT.Applications.Controllers.ProbenplanControllers.Fm;
  using MobileClientXT.Applications.Controllers.ProbenplanControllers.Hyg;
  using MobileClientXT.Applications.Controllers.ProbenplanControllers.Lm;
  using MobileClientXT.Applications.Controllers.ProbenplanControllers.Nrkp;
  using MobileClientXT.Domain;
  using MobileClientXT.Foundation;

  /// <summary>
  /// Factory for <see cref="IController"/> instances
  /// </summary>
  public class ProbenplanControllerFactory : FactoryBase
  {
    private ManageLmProbenplanController manageLmProbenplanController;
    private ManageNrkpProbenplanController manageNrkpProbenplanController;
    private ManageHygProbenplanController manageHygProbenplanController;
    private ManageFmProbenplanController manageFmProbenplanController;

    /// <summary>
    /// Gets the manage controller.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="type">The type.</param>
    /// <returns>An <c>Manage</c> controller instance based on the specified type.</returns>
    public BaseController GetManageProbenplanController(CompositionContainer container, Type type = null)
    {
      // Unlike the sampling factory, an unmatched type under LM leaves this null; for example,
      // typeof(FmProbenahme) with LM current returns null.
      BaseController controller = null;

      if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM)
      {
        if (type == null || typeof(LmProbenplanPosition) == type || typeof(LmProbenahme) == type)
        {
          // The chained assignment updates the field and the returned local in one step.
          controller = this.manageLmProbenplanController = this.CreateInstance(this.manageLmProbenplanController, container);
        }
#pragma warning disable 612, 618
        else if (typeof(NrkpProbenplanPosition) == type || typeof(NrkpProbenahme) == type)
        {
          controller = this.manageNrkpProbenplanController = this.CreateInstance(this.manageNrkpProbenplanController, container);
        }
        else if (typeof(HygProbenplanPosition) == type || typeof(HygProbenahme) == type)
        {
          controller = this.manageHygProbenplanController = this.CreateInstance(this.manageHygProbenplanController, container);
        }
#pragma warning restore 612, 618
      }
      else if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM)
      {
        // FM ignores the type argument entirely.
        controller = this.manageFmProbenplanController = this.CreateInstance(this.manageFmProbenplanController, container);
      }

      return controller;
    }
  }
}
