using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    /// <summary>
    /// Appointments. This interface has no IBasicRepository base, so it declares its own Store and
    /// Delete.
    /// </summary>
    public interface ITerminRepository : IExternalAssoicatedDomainTypeRepository<Termin>
    {
        /// <summary>
        /// Lists all appointments, not limited to one Betrieb or Tätigkeit.
        /// </summary>
        IList<Termin> ListAll();

        /// <summary>
        /// Listet alle gesetzten Termine für den angegebenen Betrieb
        /// </summary>
        /// <param name="betrieb">der Betrieb</param>
        /// <returns>Liste der Termine, aufsteigend nach Datum und Zeit sortiert</returns>
        IList<Termin> ListByBetrieb(Betrieb betrieb);

        /// <summary>
        /// Listet alle gesetzten Termine für die angeaebene Tätigkeit
        /// </summary>
        /// <param name="taetigkeit">Die Tätigkeit</param>
        /// <returns>Liste der Termine, aufsteigend nach Datum und Zeit sortiert</returns>
        IList<Termin> ListByTaetigkeit(TaetigkeitBase taetigkeit);
        /// <summary>
        /// Stores a single appointment.
        /// </summary>
        void Store(Termin termin);
        void Delete(Termin termin);

        /// <summary>
        /// Löscht alle vorhandenen Termine für den angegebenen Betrieb
        /// (optional mit der Angabe der Ausnahmenliste, welche beim Löschen ignoriert werden sollen).
        /// </summary>
        /// <param name="betrieb"></param>
        /// <param name="excludeList"></param>
        void DeleteByBetrieb(Betrieb betrieb, IList<Termin> excludeList = null);
        /// <summary>
        /// Removes the link between the Tätigkeit and its appointments.
        /// </summary>
        void ReleaseAssociationWithTaetigkeit(TaetigkeitBase taetigkeit);
    }
}
