/*
 * Contract for the BetriebsAbteilung records of a Betrieb. It covers listing with optional deleted
 * entries, lookup, a Store that returns a string, deletion with a destroy flag or per Betrieb with
 * an exclude list, usage counting and the first usage date in Kontrollen.
 */
using System.Collections.Generic;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using System;

namespace MobileClientXT.Persistence.Repositories
{
	public interface IBetriebsAbteilungRepository : IExternalAssoicatedDomainTypeRepository<BetriebsAbteilung>
	{
		IList<BetriebsAbteilung> ListByBetrieb(Betrieb betrieb, Boolean? listDeleted = false);

		DateTime? FindFirstUsageDateInKontrollen(BetriebsAbteilung ba);
		BetriebsAbteilung FindById(string id, bool check4ExternalNull = false);

		void Delete(BetriebsAbteilung ba, bool destroy = true);

        void DeleteByBetrieb(Betrieb betrieb, IList<BetriebsAbteilung> excludeList = null);

        string Store(BetriebsAbteilung ba);

		int GetUsageCount(BetriebsAbteilung ba);
	}
}
