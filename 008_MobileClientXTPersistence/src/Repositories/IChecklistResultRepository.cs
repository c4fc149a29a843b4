using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain.Checklists;

    /// <summary>
    /// Checklist results stored per Kontrolle.
    /// </summary>
    public interface IChecklistResultRepository : IBasicRepository<ChecklistResult>
    {
        /// <summary>
        /// Gibt alle vorhandenen ChecklistResults für die angegebene Kontrolle zurück
        /// </summary>
        /// <param name="kontrolleId"></param>
        /// <returns></returns>
        List<ChecklistResult> ListByKontrolleId(string kontrolleId);

        /// <summary>
        /// Entfernt gespeicherte ChecklistResults für die Kontrolle. Mit optionaler angabe von Ausnahmen (excludeList), die nicht entfernt werden sollen
        /// (ParentId wird ignoriert in der Ausnahmeliste)
        /// </summary>
        /// <param name="kontrolleId"></param>
        /// <param name="excludeList">Liste von Ausnahmen (Die genauso gespeichert sein sollen). ParentId wird ignoriert</param>
        void DeleteByKontrolle(string kontrolleId, List<ChecklistResult> excludeList = null);
    }
}
