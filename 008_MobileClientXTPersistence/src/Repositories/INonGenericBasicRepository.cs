using System;
using System.Collections.Generic;

// Nicht Generisches Repository-Interface für Zugriffe auf den Storage, z.B. Dokumenten, Bilder

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.External;

    /// <summary>
    /// Access by runtime Type rather than a generic parameter, so callers can work with DomainType
    /// without knowing the concrete class.
    /// </summary>
    public interface INonGenericBasicRepository
    {
        /// <summary>
        /// loadAll defaults to true.
        /// </summary>
        DomainType FindByIdAndLoadMembers(String id, bool loadAll = true);
        /// <summary>
        /// The domain Type this repository serves.
        /// </summary>
        Type SupportsType();
        IList<DomainType> ListByBetriebAndStateLoadNoMembers(Betrieb betrieb, MutableState[] states);

        TaetigkeitInfo GetTaetigkeitInfo(String id);
    }
}
