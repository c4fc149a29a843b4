/*
 * Supplies the hygiene-specific data access for the generic probenplan list-and-detail process
 * that the base controller runs. The base controller builds the views and commands, and its search
 * calls GetProbenplanpositions on a background task. This subclass routes that call to the hygiene
 * position repository. LoadDetailsForView re-reads a chosen position by Id.
 * GetIsViewProbenplanDetail reads the user setting that the base uses to decide how strict the
 * "next" command is.
 */
using MobileClientXT.ExtensionInterface.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.ViewModels.Probenplan;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Controllers.ProbenplanControllers.Hyg
{
  /// <summary>
  /// Process to list and select probenplan to start probe work
  /// Process name: "Probenplanliste abarbeiten"
  /// </summary>
  public class ManageHygProbenplanController : ManageProbenplanBaseController<HygProbenplanPosition>
  {

    #region fields

    private readonly IHygProbenplanPositionRepository hygProbenplanPositionRepository;

    #endregion

    public ManageHygProbenplanController(CompositionContainer container)
      : base(container)
    {
      // Assigned only after the base constructor has finished, so nothing in that constructor can
      // use this repository yet.
      hygProbenplanPositionRepository = container.GetExportedValue<IHygProbenplanPositionRepository>();
    }

    #region i need more repos 


    public override IList<HygProbenplanPosition> GetProbenplanpositions(Persistence.Search.SearchRequest searchRequest, Betrieb filterBetrieb, DateTime? from = null, DateTime? to = null, string ueberwacher = null, bool excludeUeberwacher = false)
    {
      // The show-ueberwacher flag is read from the license settings on every search. The load
      // options leave out Schwerpunkte for list entries.
      return hygProbenplanPositionRepository.ListAllOpen(searchRequest, filterBetrieb, from, to,
        ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsShowUeberwacherInProbenplan, ueberwacher, excludeUeberwacher,
        new MemberLoadOptions<HygProbenplanPosition>().AddIgnoreMember(p => p.Schwerpunkte));
    }

    #endregion

    public override ProbenplanPositionBase LoadDetailsForView(HygProbenplanPosition selectedProbenplanPosition, ProbenplanPositionDetailViewModel probenplanPositionDetailViewModel)
    {
      // A null selection returns null without querying. The detail view model argument is not used
      // here.
      return selectedProbenplanPosition == null ? null : hygProbenplanPositionRepository.FindById(selectedProbenplanPosition.Id);
    }

    public override bool GetIsViewProbenplanDetail()
    {
      // When true, the base enables selection only if the probe license and plugin are present.
      return ConfigurationService.GetUserSettings().IsViewHygProbenplanDetail;
    }
  }
}
