/*
 * Basic repository for BezugsQuelle that can also store a list and link it to a domain object
 * through a named join table and field.
 */
using System.Collections.Generic;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.Repositories
{
	public interface IBezugsquellenRepository : IBasicRepository<BezugsQuelle>
	{
		void StoreAndAssociateWithDomainObject(
			IList<BezugsQuelle> bezugsquellen,
			DomainType domainObject,
			string joinTableName,
			string domainTypeFieldName
			);
	}
}
