/*
 * Adds a single call that creates a TaetigkeitHistorie from an activity and its type, with
 * optional info text and dependent activities, stores it and returns it.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface ITaetigkeitHistorieRepository: IBasicRepository<TaetigkeitHistorie>
    {
        TaetigkeitHistorie CreateByTaetigkeitAndStore(TaetigkeitBase baseTaetigkeit, TaetigkeitType taetigkeitType, string info = null,
            IEnumerable<TaetigkeitBase> dependandTaetigkeiten = null);
    }
}
