namespace MobileClientXT.Applications.Controllers.ProbenplanControllers.Lm
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.Composition.Hosting;
  using System.Linq;
  using MobileClientXT.Applications.ViewModels.Probenplan;
  using MobileClientXT.Domain;
  using MobileClientXT.Domain.Catalogs;
  using MobileClientXT.Persistence.Repositories;
  using MobileClientXT.Persistence.Search;

  /// <summary>
  /// Controller for the management of <see cref="LmProbenplanPosition"/>s.
  /// </summary>
  public class ManageLmProbenplanController : ManageProbenplanBaseController<LmProbenplanPosition>
  {
    /// <summary>
    /// <see cref="ILmProbenplanPositionRepository"/> instance.
    /// </summary>
    private readonly ILmProbenplanPositionRepository lmProbenplanPositionRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="ManageLmProbenplanController"/> class.
    /// </summary>
    /// <param name="container">The <see cref="CompositionContainer"/>.</param>
    public ManageLmProbenplanController(CompositionContainer container)
      : base(container)
    {
      this.lmProbenplanPositionRepository = container.GetExportedValue<ILmProbenplanPositionRepository>();
    }

    /// <summary>
    /// Gets a list of all <see cref="LmProbenplanPosition"/>s for the specified search request .
    /// </summary>
    /// <param name="searchRequest">The search request.</param>
    /// <param name="filterBetrieb">The <see cref="Betrieb"/> which will be filtered if NOT null.</param>
    /// <param name="from">Optional date from.</param>
    /// <param name="to">Optional date to.</param>
    /// <param name="ueberwacher">Optional selected <see cref="Ueberwacher"/>.</param>
    /// <param name="excludeUeberwacher">If set to <c>true</c> only <see cref="ProbenplanPositionBase.Ueberwacher"/>s with OrganisationId equal to zero are used, o/w only entities with the specified overgiven <see cref="ProbenplanPositionBase.Ueberwacher"/> are fetched.</param>
    /// <returns>
    /// A list of all <typeparamref name="LmProbenplanPosition"/>.
    /// </returns>
    public override IList<LmProbenplanPosition> GetProbenplanpositions(SearchRequest searchRequest, Betrieb filterBetrieb, DateTime? from = null, DateTime? to = null, string ueberwacher = null, bool excludeUeberwacher = false)
    {
      return this.lmProbenplanPositionRepository.ListAllOpen(searchRequest, filterBetrieb, from, to, ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsShowUeberwacherInProbenplan, ueberwacher, excludeUeberwacher, new MemberLoadOptions<LmProbenplanPosition>().AddIgnoreMember(p => p.Schwerpunkte));
    }

    /// <summary>
    /// Loads the <see cref="LmProbenplanPosition"/> with all needed members and passes the needed members to the passed <paramref name="probenplanPositionDetailViewModel"/>.
    /// </summary>
    /// <param name="selectedProbenplanPosition">The probenplan position.</param>
    /// <param name="probenplanPositionDetailViewModel">The probenplan position detail view model.</param>
    /// <returns>
    /// The <see cref="LmProbenplanPosition"/> the details were loaded for.
    /// </returns>
    public override ProbenplanPositionBase LoadDetailsForView(LmProbenplanPosition selectedProbenplanPosition, ProbenplanPositionDetailViewModel probenplanPositionDetailViewModel)
    {
      if (selectedProbenplanPosition != null)
      {
        // The list entries were loaded without some members, so the position is loaded again by id
        // before its product kinds are read.
        selectedProbenplanPosition = this.lmProbenplanPositionRepository.FindById(selectedProbenplanPosition.Id, null);

        var tuples = new List<Tuple<ProduktartenCatalogEntry, bool>>();
        // The preferred product kind is only listed when it is set and has an id; it goes first
        // and is flagged true. For example one preferred and two alternative kinds give three
        // tuples, the first one flagged true.
        if (selectedProbenplanPosition.PreferedProduktart != null && selectedProbenplanPosition.PreferedProduktart.Id != null)
        {
          tuples.Add(new Tuple<ProduktartenCatalogEntry, bool>(selectedProbenplanPosition.PreferedProduktart, true));
        }

        // Alternative product kinds follow in their stored order, each flagged false.
        tuples.AddRange(selectedProbenplanPosition.AlternativeProduktarten.Select(p => new Tuple<ProduktartenCatalogEntry, bool>(p, false)));

        // The view model list is only replaced when a position is selected; with a null selection
        // the earlier list stays as it was.
        probenplanPositionDetailViewModel.Produktarten = tuples;
      }

      return selectedProbenplanPosition;
    }

    /// <summary>
    /// Getter if the configured user settings are set to show the Sample details.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the user settings enable the sampling plan detail view.
    /// </returns>
    public override bool GetIsViewProbenplanDetail()
    {
      // Unlike feed, the food detail view follows the user's own setting.
      return ConfigurationService.GetUserSettings().IsViewProbenplanDetail;
    }
  }
}
