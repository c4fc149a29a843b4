using System.Collections.Generic;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Search;
using System;

namespace MobileClientXT.Persistence.Repositories
{
	/// <summary>
	/// Repository für Betrieb Objekte
	/// </summary>
	public interface IBetriebRepository : IExternalAssoicatedDomainTypeRepository<Betrieb>, IBasicRepository<Betrieb>, IDomainTypeWithStateRepository<Betrieb>
	{
        /// <summary>
        /// Liste alle Betriebe.
        /// </summary>
        /// <param name="searchRequest">Parameter für Suche und Paginierung</param>
        /// <param name="searchParams">Parameter für erweiterte Suche</param>
        /// <param name="memberLoadOptions">Optionen fuer das Laden von Memberobjekten (Performancetuning database roundtrips)</param>
		/// <returns>Liste mit Betrieben</returns>
		IList<Betrieb> ListAll(SearchRequest searchRequest, BetriebSearchParam searchParams = null, MemberLoadOptions<Betrieb> memberLoadOptions = null);

        /// <summary>
        /// Zählt alle Betriebe
        /// </summary>
        /// <returns>Betriebe insgesamt</returns>
        int CountAll();

        /// <summary>
        /// excludeList is left untouched, and the callback receives two progress counters.
        /// </summary>
        void DeleteAll(List<Betrieb> excludeList, Action<int, int> infoCallback);

        void ResetBetriebsFavoriten();

        /// <summary>
        /// Marks favorites by their external ids, not by local ids.
        /// </summary>
        void SetNewBetriebsFavoriten(List<string> externalBetriebsIds);

        void SetLocalBetriebsFavorit(Betrieb betrieb, int position);

        void FastDeleteBetriebeAndDependencies();

        /// <summary>
        /// useCache allows a cached answer. Passing false forces a fresh lookup.
        /// </summary>
        bool IsInBegehungsliste(string externalId, bool useCache = true);
	}
}
