/*
 * Adds storing a list of HygMaterial and associating it with a DomainType through a join table and
 * field whose names the caller passes in.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IHygMaterialRepository: IBasicRepository<HygMaterial>
    {
        void StoreAndAssociateWithDomainObject(IList<HygMaterial> teilproben, DomainType domainObject, string joinTableName, string domainTypeFieldName);
    }
}
