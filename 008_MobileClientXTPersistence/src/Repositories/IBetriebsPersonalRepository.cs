/*
 * Contract for the BetriebsPersonal of a Betrieb. It covers listing with optional deleted entries
 * and a minimal select, deletion with a destroy flag or per Betrieb with an exclude list, storing,
 * lookup and usage counting.
 */
using System.Collections.Generic;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.Repositories
{
	public interface IBetriebsPersonalRepository : IExternalAssoicatedDomainTypeRepository<BetriebsPersonal>
	{
		IList<BetriebsPersonal> ListByBetrieb(Betrieb betrieb, bool? listDeleted = false, bool minimalSelect = false);

		void Delete(BetriebsPersonal bp, bool destroy = true);

        void DeleteByBetrieb(Betrieb betrieb, IList<BetriebsPersonal> excludeList = null);

		void Store(BetriebsPersonal bp);

		BetriebsPersonal FindById(string id, bool check4ExternalNull = false);

		int GetUsageCount(BetriebsPersonal bp);

	}
}
