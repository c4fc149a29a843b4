/*
 * Base repository contracts for domain types. IBasicRepository covers listing, lookup with
 * optional member load options, storing, and deletion of single objects, all objects or by date.
 * IBasicTaetigkeitRepository adds listing and deletion per Betrieb, state filters, history
 * creation and three counters for TaetigkeitBase types.
 */
using System.Collections.Generic;
using MobileClientXT.Domain;
using System;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Services;
using System.ComponentModel.Composition;
using NLog;
using System.Data.Entity;
using System.Data.Common;

using MobileClientXT.Foundation.Extensions;

namespace MobileClientXT.Persistence.Repositories
{
    public interface IBasicRepository<TDomainType> where TDomainType : DomainType
    {
        IList<TDomainType> ListAll();

        TDomainType FindById(string id, MemberLoadOptions<TDomainType> memberLoadOptions = null);

        void Store(TDomainType obj);

        void Delete(TDomainType obj);

        void DeleteAll();

        /// <summary>
        /// The optional callback receives TaetigkeitBase instances whatever TDomainType is.
        /// </summary>
        void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null);
    }

    /// <summary>
    /// Also inherits IDomainTypeWithStateRepository, so implementations must provide both the basic
    /// and the state-aware operations.
    /// </summary>
    public interface IBasicTaetigkeitRepository<TTaetigkeitType> : IBasicRepository<TTaetigkeitType>, IDomainTypeWithStateRepository<TTaetigkeitType>
        where TTaetigkeitType : TaetigkeitBase
    {
        IList<TTaetigkeitType> ListByBetrieb(Betrieb betrieb);

        IList<TTaetigkeitType> ListValidByBetriebWithDetails(Betrieb betrieb);

        void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null);

        /// <summary>
        /// States come as an array, so one call can match several states.
        /// </summary>
        IList<TTaetigkeitType> ListByBetriebAndState(Betrieb betrieb, MutableState[] states);

        void CreateTaetigkeitHistory(TTaetigkeitType taetigkeit);

        int CountOpen();

        int CountTransmitted();

        int CountUnfinished();
    }
}
