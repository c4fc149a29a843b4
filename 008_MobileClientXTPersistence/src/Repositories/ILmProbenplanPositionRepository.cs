/*
 * The LmProbenplanPosition repository combines basic storage, external-id lookup and DeleteAll
 * from IProbenplanBaseRepository. ListAllOpen needs only a SearchRequest; Betrieb, both dates, the
 * Ueberwacher filters and MemberLoadOptions default to null or false.
 */
using System;
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;
    using MobileClientXT.Persistence.Search;

    public interface ILmProbenplanPositionRepository : IBasicRepository<LmProbenplanPosition>, IExternalAssoicatedDomainTypeRepository<LmProbenplanPosition>, IProbenplanBaseRepository
    {
        IList<LmProbenplanPosition> ListAllOpen(SearchRequest searchRequest, Betrieb betrieb = null, DateTime? beginDate = null, 
            DateTime? endDate = null, bool searchInUeberwacher = false, string ueberwacher = null, bool excludeUeberwacher = false, MemberLoadOptions<LmProbenplanPosition> memberLoadOptions = null);
    }

}
