/*
 * Opens the legal-norms viewer as a dialog owned by the main shell view. The controller is
 * exported through MEF. Its importing constructor receives the container, both repositories and
 * the shell view model. ShowRechtsnormen then creates a fresh viewer view model for each call and
 * hands it an optional control-point catalog entry as filter.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Rechtsnormen;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Controllers.Rechtsnormen
{
  /// <summary>
  /// Controller für das RechtrechtsnormenViewerView
  /// <p>Process name: "KO-Punkt auswählen"</p>
  /// </summary>
  [Export]
  public class RechtsnormenController : BaseController
  {

    #region Konstruktor

    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="container">Der CompositionContainer wird zum Container hinzugefügt.</param>
    /// <param name="rechtsnormRepository"></param>
    /// <param name="rechtsnormTextRepository"></param>
    /// <param name="shellViewModel"></param>
    [ImportingConstructor]
    public RechtsnormenController(CompositionContainer container, IRechtsnormRepository rechtsnormRepository, IRechtsnormTextRepository rechtsnormTextRepository,
       ShellViewModel shellViewModel)
      : base(container)
    {
      // The injected instances are kept in readonly fields for the lifetime of the controller.
      this.rechtsnormRepository = rechtsnormRepository;
      this.rechtsnormTextRepository = rechtsnormTextRepository;

      // Needed later as the owner view for the dialog.
      this.shellViewModel = shellViewModel;
    }

    #endregion

    #region Subview-Methode

    /// <summary>
    /// The filter is optional. Null is passed on unchanged to the viewer.
    /// </summary>
    public void ShowRechtsnormen(KontrollPunkteCatalogEntry filterKontrollPunkteCatalogEntry = null)
    {
      // A new view and view model are created on every call, so no viewer state carries over
      // between openings.
      RechtsnormenViewerViewModel rechtsnormenViewerViewModel = ViewFactoryService.CreateViewWithViewModel<RechtsnormenViewerViewModel>();
      // The shell's view is passed as the dialog owner together with the optional filter entry.
      rechtsnormenViewerViewModel.ShowDialog(shellViewModel.View, filterKontrollPunkteCatalogEntry);
    }
    #endregion

    #region Selbst eingeführte Variablen

    private readonly IRechtsnormRepository rechtsnormRepository;
    private readonly IRechtsnormTextRepository rechtsnormTextRepository;
    private readonly ShellViewModel shellViewModel;
    #endregion
  }
}
