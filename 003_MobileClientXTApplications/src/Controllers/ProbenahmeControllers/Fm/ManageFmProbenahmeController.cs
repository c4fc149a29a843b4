namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers.Fm
{
  using System.ComponentModel.Composition.Hosting;
  using MobileClientXT.Applications.ViewModels.Probenahme.Fm;
  using MobileClientXT.Domain;
  using MobileClientXT.Persistence.Repositories;

  /// <summary>
  /// Concrete Sampling controller implementation for the FM department
  /// </summary>
  public class ManageFmProbenahmeController : ManageProbenahmeBaseController<FmProbenahme>
  {
    private readonly IFmProbenahmeRepository fmProbenahmeRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="ManageFmProbenahmeController" /> class.
    /// </summary>
    /// <param name="container">The container.</param>
    public ManageFmProbenahmeController(CompositionContainer container)
      : base(container)
    {
      this.fmProbenahmeRepository = container.GetExportedValue<IFmProbenahmeRepository>();

      this.Repository = this.fmProbenahmeRepository;
    }

    /// <summary>
    /// Sets up the controller and its view model once.
    /// </summary>
    public override void Setup()
    {  
      // Setup may be called each time the controller is shown; the guard makes sure the view model
      // is created and the base setup runs only once.
      if (!this.IsSetup)
      {
        // The view model has to exist before base.Setup runs, because the base setup works on
        // ManagementBaseViewModel.
        this.ManagementBaseViewModel = this.ViewFactoryService.CreateViewWithViewModel<ManageFmProbenahmeViewModel>();
        base.Setup();

        this.IsSetup = true;
      }
    }

    /// <summary>
    /// Determines whether the specified <see cref="FmProbenahme"/> can be
    /// edited.
    /// </summary>
    /// <param name="taetigkeit">The FmProbenahme candidate</param>
    /// <returns><c>true</c> if the specified entity can be edited, otherwise <c>false</c></returns>
    protected override bool CanEditQuery(FmProbenahme taetigkeit)
    {
      // Every feed sampling is editable; no state of the entity blocks editing.
      return true;
    }

    /// <summary>
    /// Gets additional <see cref="FmProbenahme"/>s load options which are executed after we have chosen an entity.
    /// </summary>
    /// <returns>
    /// Load options
    /// </returns>
    protected override MemberLoadOptions<FmProbenahme> AfterElementSelectedLoadOptions()
    {
      // After a selection, only the attached documents and the reference sources are loaded in
      // addition, so the list query itself stays light.
      return new MemberLoadOptions<FmProbenahme>().AddExclusiveMember(i => i.AttachedDocuments).AddExclusiveMember(i => i.BezugsQuellen);
    }
  }
}
