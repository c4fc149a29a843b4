/*
 * Hands out the sampling document and management controllers for the active department. It keeps
 * one field per controller kind, passes that field to CreateInstance on each request and
 * overwrites it with the result. FbGlobal.Current picks the department first. Within LM the
 * requested type then picks Hyg, Nrkp or Lm, while FM ignores the type. A department other than LM
 * or FM gets null from both methods.
 */
namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers
{
  using System;
  using System.ComponentModel.Composition.Hosting;
  using MobileClientXT.Applications.Controllers.ControllerBase;
  using MobileClientXT.Applications.Controllers.ProbenahmeControllers.Fm;
  using MobileClientXT.Applications.Controllers.ProbenahmeControllers.Hyg;
  using MobileClientXT.Applications.Controllers.ProbenahmeControllers.Lm;
  using MobileClientXT.Applications.Controllers.ProbenahmeControllers.Nrkp;
  using MobileClientXT.Domain;
  using MobileClientXT.Foundation;
  using MobileClientXT.Persistence.Repositories;

  /// <summary>
  /// Pairs a copy flag with an optional sampling plan position.
  /// </summary>
  internal class ProbenahmeEditPrams
  {
    public bool IsCopy { get; set; }

    public ProbenplanPositionBase ProbenplanPosition { get; set; }
  }

  /// <summary>
  /// Factory for <see cref="IController"/> instances
  /// </summary>
  public class ProbenahmeControllerFactory : FactoryBase
  {
    /// <summary>
    /// Document controllers, one per department variant; each starts null and is assigned only by
    /// the GetDocumentProbenahmeController branch that serves its type.
    /// </summary>
    private DocumentLmProbenahmeController documentLmProbenahmeController;
    private DocumentFmProbenahmeController documentFmProbenahmeController;
    private DocumentHygProbenahmeController documentHygProbenahmeController;
    private DocumentNrkpProbenahmeController documentNrkpProbenahmeController;

    /// <summary>
    /// Management controllers, assigned the same way, but by GetManageProbenahmeController.
    /// </summary>
    private ManageLmProbenahmeController manageLmProbenahmeController;
    private ManageFmProbenahmeController manageFmProbenahmeController;
    private ManageHygProbenahmeController manageHygProbenahmeController;
    private ManageNrkpProbenahmeController manageNrkpProbenahmeController;

    /// <summary>
    /// Gets the document.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="type">The type.</param>
    /// <returns>An <c>Document</c> controller instance based on the specified type.</returns>
    public BaseController GetDocumentProbenahmeController(CompositionContainer container, Type type = null)
    {
      // Stays null and is returned as null when the current department is neither LM nor FM.
      BaseController controller = null;
      if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM)
      {
        // The type is compared by exact equality, so a subclass of HygProbenahme does not match
        // here and ends up with the LM controller.
        if (type != null && typeof(HygProbenahme) == type)
        {
#pragma warning disable 612, 618
          this.documentHygProbenahmeController = this.CreateInstance(this.documentHygProbenahmeController, container);
#pragma warning restore 612, 618
          controller = this.documentHygProbenahmeController;
        }
#pragma warning disable 612, 618
        else if (type != null && typeof(NrkpProbenahme) == type)
        {
          this.documentNrkpProbenahmeController = this.CreateInstance(this.documentNrkpProbenahmeController, container);
          controller = this.documentNrkpProbenahmeController;
        }
#pragma warning restore 612, 618
        else
        {
          // A null type, typeof(LmProbenahme) or any other type lands here; for example,
          // typeof(FmProbenahme) under LM still yields the LM document controller.
          this.documentLmProbenahmeController = this.CreateInstance(this.documentLmProbenahmeController, container);
          controller = this.documentLmProbenahmeController;
        }
      }
      else if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM)
      {
        // Under FM the type argument is not examined, so every call returns the FM document
        // controller.
        this.documentFmProbenahmeController = this.CreateInstance(this.documentFmProbenahmeController, container);
        controller = this.documentFmProbenahmeController;
      }

      return controller;
    }

    /// <summary>
    /// Gets the manage controller.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="type">The type.</param>
    /// <returns>An <c>Manage</c> controller instance based on the specified type.</returns>
    public BaseController GetManageProbenahmeController(CompositionContainer container, Type type = null)
    {
      // Same selection as the document method, but over the management controller fields; the
      // result is again null for a department other than LM or FM.
      BaseController controller = null;
      if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM)
      {
        if (type != null && typeof(HygProbenahme) == type)
        {
#pragma warning disable 612, 618
          this.manageHygProbenahmeController = this.CreateInstance(this.manageHygProbenahmeController, container);
#pragma warning restore 612, 618
          controller = this.manageHygProbenahmeController;
        }
#pragma warning disable 612, 618
        else if (type != null && typeof(NrkpProbenahme) == type)
        {
          this.manageNrkpProbenahmeController = this.CreateInstance(this.manageNrkpProbenahmeController, container);
          controller = this.manageNrkpProbenahmeController;
        }
#pragma warning restore 612, 618
        else
        {
          // Default branch, so a null or unrecognised type gets the LM management controller.
          this.manageLmProbenahmeController = this.CreateInstance(this.manageLmProbenahmeController, container);
          controller = this.manageLmProbenahmeController;
        }
      }
      else if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM)
      {
        this.manageFmProbenahmeController = this.CreateInstance(this.manageFmProbenahmeController, container);
        controller = this.manageFmProbenahmeController;
      }

      return controller;
    }
  }
}
