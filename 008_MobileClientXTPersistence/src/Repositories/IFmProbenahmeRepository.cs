/*
 * Combines the activity and state repositories for FmProbenahme. It adds a check for whether a
 * sample number already exists and a listing by Betrieb and several states with optional
 * MemberLoadOptions.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IFmProbenahmeRepository: IBasicTaetigkeitRepository<FmProbenahme>, IDomainTypeWithStateRepository<FmProbenahme>
    {
        bool ExistsWithProbeNummer(string probeNummer);

        IList<FmProbenahme> ListByBetriebAndStateWithMemberLoadOptions(Betrieb betrieb, MutableState[] states,
            MemberLoadOptions<FmProbenahme> memberLoadOptions = null);
    }
}
