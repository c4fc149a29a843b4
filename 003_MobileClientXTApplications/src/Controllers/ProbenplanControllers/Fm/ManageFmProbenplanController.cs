namespace MobileClientXT.Applications.Controllers.ProbenplanControllers.Fm
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.Composition.Hosting;
  using MobileClientXT.Applications.ViewModels.Probenplan;
  using MobileClientXT.Domain;
  using MobileClientXT.Persistence.Repositories;
  using MobileClientXT.Persistence.Search;

  /// <summary>
  /// Controller for the management of <see cref="FmProbenplanPosition"/>s.
  /// </summary>
  public class ManageFmProbenplanController : ManageProbenplanBaseController<FmProbenplanPosition>
  {
    /// <summary>
    /// <see cref="IFmProbenplanPositionRepository"/> instance.
    /// </summary>
    private readonly IFmProbenplanPositionRepository fmProbenplanPositionRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="ManageFmProbenplanController"/> class.
    /// </summary>
    /// <param name="container">The <see cref="CompositionContainer"/>.</param>
    public ManageFmProbenplanController(CompositionContainer container)
      : base(container)
    {
      this.fmProbenplanPositionRepository = container.GetExportedValue<IFmProbenplanPositionRepository>();
    }

    /// <summary>
    /// Gets a list of all <see cref="FmProbenplanPosition"/>s for the specified search request .
    /// </summary>
    /// <param name="searchRequest">The search request.</param>
    /// <param name="filterBetrieb">The <see cref="Betrieb"/> which will be filtered if NOT null.</param>
    /// <param name="from">Optional date from.</param>
    /// <param name="to">Optional date to.</param>
    /// <param name="ueberwacher">Optional selected <see cref="Ueberwacher"/>.</param>
    /// <param name="excludeUeberwacher">If set to <c>true</c> only <see cref="ProbenplanPositionBase.Ueberwacher"/>s with OrganisationId equal to zero are used, o/w only entities with the specified overgiven <see cref="ProbenplanPositionBase.Ueberwacher"/> are fetched.</param>
    /// <returns>
    /// A list of all <typeparamref name="FmProbenplanPosition"/>.
    /// </returns>
    public override IList<FmProbenplanPosition> GetProbenplanpositions(SearchRequest searchRequest, Betrieb filterBetrieb, DateTime? from = null, DateTime? to = null, string ueberwacher = null, bool excludeUeberwacher = false)
    {
      // Only open positions are listed. Whether the inspector column is shown is passed on from
      // the licence settings. Focus areas and examination order positions are left out of the list
      // load to keep it light; they are not available on the listed items.
      return this.fmProbenplanPositionRepository.ListAllOpen(searchRequest, filterBetrieb, from, to, ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsShowUeberwacherInProbenplan, ueberwacher, excludeUeberwacher, new MemberLoadOptions<FmProbenplanPosition>().AddIgnoreMember(p => p.Schwerpunkte).AddIgnoreMember(p => p.UntersuchungsAuftragsPositionen));
    }

    /// <summary>
    /// Loads the <see cref="FmProbenplanPosition"/> with all needed members and passes the needed members to the passed <paramref name="probenplanPositionDetailViewModel"/>.
    /// </summary>
    /// <param name="selectedProbenplanPosition">The probenplan position.</param>
    /// <param name="probenplanPositionDetailViewModel">The probenplan position detail view model.</param>
    /// <returns>
    /// The <see cref="FmProbenplanPosition"/> the details were loaded for.
    /// </returns>
    public override ProbenplanPositionBase LoadDetailsForView(FmProbenplanPosition selectedProbenplanPosition, ProbenplanPositionDetailViewModel probenplanPositionDetailViewModel)
    {
      // A null selection is handed back as null. Otherwise the position is loaded again by its id,
      // so the caller gets the fully loaded entity and not the list item. The detail view model is
      // not filled here.
      return selectedProbenplanPosition == null ? selectedProbenplanPosition : this.fmProbenplanPositionRepository.FindById(selectedProbenplanPosition.Id, null);
    }

    /// <summary>
    /// Getter if the configured licence is set to show the Sample details.
    /// </summary>
    /// <returns>
    /// Always returns <c>true</c>.
    /// </returns>
    public override bool GetIsViewProbenplanDetail()
    {
      // For feed the detail view is always on, whatever the user settings say.
      return true;
    }
  }
}
