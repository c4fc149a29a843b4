/*
 * A generic contract for DomainType repositories that list objects by one MutableState or by an
 * array of states, and that set an object's state with optional text.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IDomainTypeWithStateRepository<TDomainType> where TDomainType: DomainType
    {
        IList<TDomainType> ListByState(MutableState state);

        IList<TDomainType> ListByState(MutableState[] states);

        void SetState(TDomainType obj, MutableState state, string stateText = null);
    }
}
