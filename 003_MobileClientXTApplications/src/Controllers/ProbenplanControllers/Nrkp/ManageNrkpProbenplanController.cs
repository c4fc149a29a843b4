/*
 * Provides the Nrkp variant of the probenplan process. The base controller drives the views,
 * commands and filter settings, and calls GetProbenplanpositions from a background search task.
 * This subclass answers that call with open positions from the Nrkp repository. It can reload a
 * single position by Id for the detail view. It also exposes the user setting that decides whether
 * selecting a position also requires the probe license and plugin.
 */
using MobileClientXT.ExtensionInterface.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.ViewModels.Probenplan;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Search;

namespace MobileClientXT.Applications.Controllers.ProbenplanControllers.Nrkp
{
  /// <summary>
  /// "Probenplanliste abarbeiten"
  /// </summary>
  public class ManageNrkpProbenplanController : ManageProbenplanBaseController<NrkpProbenplanPosition>
  {

    #region fields

    private readonly INrkpProbenplanPositionRepository nrkpProbenplanPositionRepository;

    #endregion

    public ManageNrkpProbenplanController(CompositionContainer container)
      : base(container)
    {
      // Resolved from the container after the base constructor has run, so the base constructor
      // must not depend on it.
      nrkpProbenplanPositionRepository = container.GetExportedValue<INrkpProbenplanPositionRepository>();
    }

    #region i need more repos 


    public override IList<NrkpProbenplanPosition> GetProbenplanpositions(SearchRequest searchRequest, Betrieb filterBetrieb, DateTime? from = null,
      DateTime? to = null, string ueberwacher = null, bool excludeUeberwacher = false)
    {
      // The base passes excludeUeberwacher as true for the "not mine" search, together with the
      // user's surname. Schwerpunkte is skipped when loading.
      return nrkpProbenplanPositionRepository.ListAllOpen(searchRequest, filterBetrieb, from, to,
        ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsShowUeberwacherInProbenplan, ueberwacher, excludeUeberwacher,
        new MemberLoadOptions<NrkpProbenplanPosition>().AddIgnoreMember(p => p.Schwerpunkte));
    }


    #endregion

    public override ProbenplanPositionBase LoadDetailsForView(NrkpProbenplanPosition selectedProbenplanPosition, ProbenplanPositionDetailViewModel probenplanPositionDetailViewModel)
    {
      // Returns the freshly loaded position rather than the list instance. A null selection gives
      // null.
      return selectedProbenplanPosition == null ? null : nrkpProbenplanPositionRepository.FindById(selectedProbenplanPosition.Id);
    }

    public override bool GetIsViewProbenplanDetail()
    {
      // A false value lets selection proceed as soon as any entry is chosen.
      return ConfigurationService.GetUserSettings().IsViewNrkpProbenplanDetail;
    }
  }
}
