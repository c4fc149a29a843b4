/*
 * The FmProbenplanPosition repository combines basic storage, external-id lookup and DeleteAll
 * from IProbenplanBaseRepository. ListAllOpen needs only a SearchRequest; Betrieb, both dates, the
 * Ueberwacher filters and MemberLoadOptions default to null or false.
 */
using System;
using System.Collections.Generic;

using MobileClientXT.Domain;
using MobileClientXT.Persistence.Search;

namespace MobileClientXT.Persistence.Repositories
{
    public interface IFmProbenplanPositionRepository : IBasicRepository<FmProbenplanPosition>,
        IExternalAssoicatedDomainTypeRepository<FmProbenplanPosition>, IProbenplanBaseRepository
    {
        IList<FmProbenplanPosition> ListAllOpen(SearchRequest searchRequest, Betrieb betrieb = null, DateTime? beginDate = null,
            DateTime? endDate = null, bool searchInUeberwacher = false, string ueberwacher = null, bool excludeUeberwacher = false, 
            MemberLoadOptions<FmProbenplanPosition> memberLoadOptions = null);
    }
}
