/*
 * Storage contract for Befund records that are listed or deleted per TaetigkeitBase together with
 * its TaetigkeitType, plus storing and deleting a single record.
 */
using System.Collections.Generic;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.Repositories
{
	public interface IBefundRepository
	{
		IList<Befund> ListByTaetigkeit(TaetigkeitBase taetigkeitBase, TaetigkeitType tt);

        void DeleteByTaetigkeit(TaetigkeitBase taetigkeitBase, TaetigkeitType tt);

		void Delete(Befund befund);

		void Store(Befund befund);
	}
}
