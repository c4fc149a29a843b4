/*
 * The FmKontrolle repository combines the basic activity repository with state-based listing. It
 * adds listings by Betrieb with Verstoss and by associated BetriebsPersonal or BetriebsAbteilung,
 * plus a list of MutableState values.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;

    public interface IFmKontrolleRepository: IBasicTaetigkeitRepository<FmKontrolle>, IDomainTypeWithStateRepository<FmKontrolle>
    {
        IList<FmKontrolle> ListByBetriebMitVerstoss(Betrieb betrieb);

        IList<FmKontrolle> ListByAssociatedPersonal(BetriebsPersonal personal);

        IList<FmKontrolle> ListByAssociatedAbteilung(BetriebsAbteilung abteilung);

        List<MutableState> ListMutableStates();
    }
}
