using System.Collections.Generic;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.Repositories
{
	/// <summary>
    /// Schnittstelle fuer Repositories fuer das DomainObjekt Betriebsart.
    /// </summary>
    public interface IBetriebsartRepository : IExternalAssoicatedDomainTypeRepository<Betriebsart>
    {
        IList<Betriebsart> ListAll();

        /// <summary>
        /// Liste alle Betriebsarten zu einem Betrieb.
        /// </summary>
        /// <param name="betrieb">Betrieb zu dem nach Betriebsarten gesucht wird.</param>
        /// <returns>Liste mit Betriebsarten.</returns>
        IList<Betriebsart> ListByBetrieb(Betrieb betrieb);

        Betriebsart FindById(string id);

        /// <summary>
        /// Speichere eine Betriebsart.
        /// </summary>
        /// <param name="betriebsart">Betriebsart die gespeichert werden soll.</param>
        bool Store(Betriebsart betriebsart);

        /// <summary>
        /// Entries in excludeList are kept when deleting by Betrieb.
        /// </summary>
        void DeleteByBetrieb(Betrieb betrieb, IList<Betriebsart> excludeList = null);

        void Delete(Betriebsart betriebsart);

	}
}
