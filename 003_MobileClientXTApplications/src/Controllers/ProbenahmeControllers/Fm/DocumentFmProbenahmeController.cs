namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers.Fm
{
  using System.Collections.Generic;
  using System.ComponentModel.Composition.Hosting;
  using MobileClientXT.Domain;
  using MobileClientXT.Persistence.Repositories;

  /// <summary>
  /// Controller for editing and viewing FM Sampling documents
  /// </summary>
  public class DocumentFmProbenahmeController : DocumentProbenahmeBaseController<FmProbenahme>
  {
    private readonly IFmProbenahmeRepository fmProbenahmeRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentFmProbenahmeController" /> class.
    /// </summary>
    /// <param name="container">The container.</param>
    public DocumentFmProbenahmeController(CompositionContainer container)
      : base(container)
    {
      this.fmProbenahmeRepository = container.GetExportedValue<IFmProbenahmeRepository>();

      // Which form a sampling uses comes from the licence's department settings, not from this
      // class.
      this.FormIdentifier = ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm;
      // The base class works through Repository, so it must be set before any load or save.
      this.Repository = this.fmProbenahmeRepository;
      // numberProvider is a base class field; it is filled here from the feed-specific number
      // provider export.
      this.numberProvider = container.GetExportedValue<ExtensionInterface.Shared.IFmNumberProvider>();
    }

    /// <summary>
    /// Performs a deep clone on the given base object. 
    /// </summary>
    /// <param name="baseObject">The base object to clone.</param>
    /// <returns>
    /// An object.
    /// </returns>
    protected override FmProbenahme Clone(FmProbenahme baseObject)
    {
      // The clone gets an empty list of examination orders, so a copied sampling starts without
      // the orders of its source; keep this reset when the clone logic changes.
      FmProbenahme taetigkeit = baseObject.Clone();
      taetigkeit.UntersuchungsAuftraege = new List<UntersuchungsAuftrag>();

      return taetigkeit;
    }
  }
}
