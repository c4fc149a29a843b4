/*
 * Contract for BetriebsBesuch records, with listing per Betrieb (optionally filtered by states),
 * lookup from a TaetigkeitBase with optional loading of Taetigkeiten, and state-filtered listing
 * with simple Taetigkeiten.
 */
using System.Collections.Generic;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.Repositories
{
	public interface IBetriebsBesuchRepository : IBasicRepository<BetriebsBesuch>, IDomainTypeWithStateRepository<BetriebsBesuch>
	{
        List<BetriebsBesuch> ListByBetrieb(Betrieb betrieb);

		BetriebsBesuch FindByTaetigkeitBase(TaetigkeitBase taetigkeitBase, bool loadTaetigkeiten = true);

        List<BetriebsBesuch> ListByBetriebAndState(Betrieb betrieb, MutableState[] states);

        IList<BetriebsBesuch> ListByStateWithSimpleTaetigkeiten(MutableState[] states);
	}
}
