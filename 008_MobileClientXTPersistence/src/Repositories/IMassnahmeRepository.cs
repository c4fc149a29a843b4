using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IMassnahmeRepository : IBasicRepository<Massnahme>, IDomainTypeWithStateRepository<Massnahme>
    {
        /// <summary>
        /// The Massnahmen of a Betrieb.
        /// </summary>
        IList<Massnahme> ListByBetrieb(Betrieb betrieb);
        /// <summary>
        /// Both the Kontrolle and the taetigkeitType are needed to select the Massnahmen.
        /// </summary>
        IList<Massnahme> ListByKontrolle(KontrolleBase kontrolle, TaetigkeitType taetigkeitType);
        /// <summary>
        /// Lists the valid Massnahmen of a Betrieb together with their details.
        /// </summary>
        IList<Massnahme> ListValidByBetriebWithDetails(Betrieb betrieb);

        /// <summary>
        /// Löscht alle vorhandenen Massnahmen zur übergebenen Tätigkeit. 
        /// Wird die Tätigkeit erneut gespeichert, werden alle vorher gelöschten Massnahmen in die Datenbank gespeichert.
        /// </summary>
        /// <param name="taetigkeitBase"></param>
        int DeleteAllByTaetigkeit(TaetigkeitBase taetigkeitBase);

        /// <summary>
        /// Löscht alle Massnahmen des Betriebs
        /// </summary>
        /// <param name="betrieb">Betrieb</param>
        /// <param name="state">Auf Massnahmen mit bestimmtem Status einschränken. Falls es angegeben wurde</param>
        void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null);
    }
}
