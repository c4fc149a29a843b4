/*
 * Adds storing a list of UntersuchungsAuftrag and associating it with a DomainType through a join
 * table and field named by the caller.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IUntersuchungsAuftragRepository: IBasicRepository<UntersuchungsAuftrag>
    {
        void StoreAndAssociateWithDomainObject(IList<UntersuchungsAuftrag> uAuftraege, DomainType domainObject, string joinTableName, string domainTypeFieldName);
    }
}
