/*
 * Adds storing a list of HygTeilProbenahme and associating it with a DomainType through a join
 * table and field whose names the caller supplies.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IHygTeilProbenahmeRepository: IBasicRepository<HygTeilProbenahme>
    {
        void StoreAndAssociateWithDomainObject(IList<HygTeilProbenahme> teilproben, DomainType domainObject, string joinTableName, string domainTypeFieldName);
    }
}
