using System;
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    /// <summary>
    /// Risk assessment results, which are Tätigkeiten with a state.
    /// </summary>
    public interface IRiskAssessmentRepository : IBasicTaetigkeitRepository<RiskAssessmentResult>, IDomainTypeWithStateRepository<RiskAssessmentResult>
    {
        /// <summary>
        /// states defaults to null.
        /// </summary>
        RiskAssessmentResult FindLastByBetrieb(Betrieb betrieb, MutableState[] states = null);
        IList<RiskAssessmentResult> ListByKontrolle(KontrolleBase kontrolle);

        /// <summary>
        /// Gibt folgendeVergleiche zurück: letzte - vorletzte - vorvorletzte - vorvorvorletze RA.
        /// Jeder Beurteilung besitzt seine Risikogruppen, und jede Gruppe hat dann die entsprechenden Punkte.
        /// </summary>
        /// <returns>Liste von Tuple's (RA, Liste(ParentId, Liste(Points, RiskAssmPositon)))</returns>
        List<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>> ListValidByBetriebWithViewOptimizedDetails(Betrieb betrieb);
    }
}
