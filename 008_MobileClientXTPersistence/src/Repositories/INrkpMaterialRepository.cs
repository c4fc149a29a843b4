/*
 * Adds storing a list of NrkpMaterial and associating it with a DomainType through a join table
 * and field whose names the caller supplies.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface INrkpMaterialRepository : IBasicRepository<NrkpMaterial>
    {
        void StoreAndAssociateWithDomainObject(IList<NrkpMaterial> teilproben, DomainType domainObject, string joinTableName, string domainTypeFieldName);
    }
}
