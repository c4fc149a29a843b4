/*
 * Re-checks the completion state of food-control activities (Kontrollen, Probenahmen,
 * Risikobeurteilungen, WeitereTaetigkeiten) and supplies the counts shown in the process
 * navigator. ProcessTaetigkeiten runs four passes in a fixed order. Each pass lists the entities
 * whose state is in the base class's ProcessStates and lets ProcessTransmissionStates compute a
 * new state and message. Extra checks may then push a completed entity back to UNFINISHED or
 * TRANSMISSION_PAUSED and append localized hints. Risikobeurteilungen runs after Kontrollen and
 * reads each attached Kontrolle's stored state, which the Kontrollen pass may already have
 * rewritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition.Hosting;

using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Applications.ViewModels;

using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Services.ProcessService
{
    /// <summary>
    /// Builds on ProcessTaetigkeitenBase, which supplies ProcessStates, ProcessTransmissionStates
    /// and the DICTIONARY used to resolve localized hint texts.
    /// </summary>
    public class ProcessLmTaetigkeiten : ProcessTaetigkeitenBase, IProcessTaetigkeiten
    {
        private readonly IBetriebRepository betriebRepository;
        private readonly ILmProbenahmeRepository probenahmeRepository;
        private readonly IHygProbenahmeRepository hygProbenahmeRepository;
        private readonly INrkpProbenahmeRepository nrkpProbenahmeRepository;
        private readonly ILmKontrolleRepository kontrolleRepository;
        private readonly IRiskAssessmentRepository riskRepository;
        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;
        private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;

        /// <summary>
        /// Resolves all eight repositories from the MEF container once; GetExportedValue throws if
        /// a contract has no export or more than one, so construction fails early instead of during
        /// processing.
        /// </summary>
        public ProcessLmTaetigkeiten(CompositionContainer container)
        {
            this.betriebRepository = container.GetExportedValue<IBetriebRepository>();
            this.probenahmeRepository = container.GetExportedValue<ILmProbenahmeRepository>();
            this.hygProbenahmeRepository = container.GetExportedValue<IHygProbenahmeRepository>();
            this.nrkpProbenahmeRepository = container.GetExportedValue<INrkpProbenahmeRepository>();
            this.kontrolleRepository = container.GetExportedValue<ILmKontrolleRepository>();
            this.riskRepository = container.GetExportedValue<IRiskAssessmentRepository>();
            this.betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();
            this.weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
        }

        #region interface functions

        /// <summary>
        /// The activities argument is dynamic, so the CheckBetriebsBesuch and
        /// AddRiskassessment2Kontrolle flags are bound only at run time, and a missing member
        /// throws there. Hyg and Nrkp Probenahmen are only counted by this class; no pass processes
        /// them.
        /// </summary>
        public void ProcessTaetigkeiten(dynamic activities)
        {
            Kontrollen(activities);
            Probenahmen(activities);
            Risikobeurteilungen();
            WeitereTaetigkeiten();
        }

        /// <summary>
        /// Sync completion checks for Probenahmen
        /// </summary>
        private void Probenahmen(dynamic activities)
        {
            // Every pass follows the same write-back rule: SetState is called only when a message
            // was produced or the state changed, so unchanged entities without hints are not
            // rewritten.
            IList<LmProbenahme> states = probenahmeRepository.ListByState(ProcessStates);
            string message;
            MutableState newState;
            foreach (LmProbenahme entity in states)
            {
                // wasCompleted comes from the base check, and newState and message are overwritten
                // for each entity, so nothing carries over between loop iterations.
                bool wasCompleted = ProcessTransmissionStates(entity, out newState, out message);

                // check for active betriebsbesuch
                if (activities.CheckBetriebsBesuch && (betriebsBesuchRepository.FindByTaetigkeitBase(entity, false) == null))
                {
                    // Only an entity the base check treated as completed is downgraded to
                    // UNFINISHED. An entity that was not completed keeps the state the base check
                    // computed and just gets the hint.
                    newState = wasCompleted ? MutableState.UNFINISHED : newState;
                    // Hints are joined with a newline only when a message already exists. For
                    // example, "A" becomes "A\n<hint>", and an empty message becomes "<hint>" with
                    // no leading newline.
                    message += (string.IsNullOrEmpty(message) ? "" : "\n") + new LocTextExtension(DICTIONARY, "CheckBetriebsBesuch").ResolveValue();
                }

                // apply message or current state (if needed)
                if (!string.IsNullOrEmpty(message) || entity.State != newState)
                    this.probenahmeRepository.SetState(entity, newState, message);
            }
        }

        /// <summary>
        /// Sync completion checks for Kontrollen
        /// </summary>
        private void Kontrollen(dynamic activities)
        {
            IList<LmKontrolle> states = kontrolleRepository.ListByState(ProcessStates);
            string message;
            MutableState newState;
            foreach (LmKontrolle entity in states)
            {
                bool wasCompleted = ProcessTransmissionStates(entity, out newState, out message);

                // The risk-assessment hint applies only when the flag is set, the Kontrolle has no
                // risk assessment yet, is not marked IsNichtKontrolliert, and its KontrollArt code
                // equals "010101".
                if (activities.AddRiskassessment2Kontrolle && (!entity.HasRiskAssessment) && (!entity.IsNichtKontrolliert) && (entity.KontrollArt.Code.Equals("010101")))
                {
                    // Reloads the Betrieb with load options limited to its BetriebsartList, since
                    // only that list is needed for the next test.
                    Betrieb betrieb = betriebRepository.FindById(entity.Betrieb.Id, new MemberLoadOptions<Betrieb>().AddExclusiveMember(x => x.BetriebsartList));
                    // The hint is added only if at least one Betriebsart is a risk type. An empty
                    // list leaves the state and message unchanged.
                    if (betrieb.BetriebsartList.Any<Betriebsart>(v => v.IsRisikoBetriebsArt))
                    {
                        newState = wasCompleted ? MutableState.UNFINISHED : newState;
                        message += (string.IsNullOrEmpty(message) ? "" : "\n") + new LocTextExtension(DICTIONARY, "AddRiskassessment").ResolveValue();
                    }
                }

                // check for active betriebsbesuch
                if (activities.CheckBetriebsBesuch && (betriebsBesuchRepository.FindByTaetigkeitBase(entity, false) == null))
                {
                    // This check runs after the risk check, so both can apply. A completed
                    // Kontrolle then ends up UNFINISHED with two hint lines, the risk hint first.
                    newState = wasCompleted ? MutableState.UNFINISHED : newState;
                    message += (string.IsNullOrEmpty(message) ? "" : "\n") + new LocTextExtension(DICTIONARY, "CheckBetriebsBesuch").ResolveValue();
                }

                // apply message or current state (if needed)
                if (!string.IsNullOrEmpty(message) || entity.State != newState)
                    this.kontrolleRepository.SetState(entity, newState, message);
            }
        }

        /// <summary>
        /// Sync completion checks for Risikobeurteilungen, depending on the attached Kontrolle
        /// </summary>
        private void Risikobeurteilungen()
        {
            // Risk assessments are processed after Kontrollen, so the Kontrolle state read below
            // is the value stored after the Kontrollen pass.
            IList<RiskAssessmentResult> states = riskRepository.ListByState(ProcessStates);
            string message;
            MutableState newState;
            foreach (RiskAssessmentResult entity in states)
            {
                bool wasCompleted = ProcessTransmissionStates(entity, out newState, out message);

                // check for paused attached Kontrolle
                LmKontrolle kontrolle = kontrolleRepository.FindById(entity.Kontrolle.Id, null);
                // If the Kontrolle is not found, it counts as not paused and control falls through
                // to the else branch.
                if ((kontrolle != null) && (kontrolle.State == MutableState.TRANSMISSION_PAUSED))
                {
                    // A completed assessment is held at TRANSMISSION_PAUSED while its Kontrolle is
                    // paused. A non-completed one keeps its computed state but still gets the
                    // hint.
                    newState = wasCompleted ? MutableState.TRANSMISSION_PAUSED : newState;
                    message += (string.IsNullOrEmpty(message) ? "" : "\n") + new LocTextExtension(DICTIONARY, "AttachedKontrollePaused").ResolveValue();
                }
                else if (!wasCompleted && (entity.State == MutableState.TRANSMISSION_PAUSED))
                {
                    // This releases an assessment that was paused earlier. If it is not completed,
                    // is itself TRANSMISSION_PAUSED, and its Kontrolle is no longer paused or is
                    // missing, it returns to OPEN and is written because the state changed.
                    newState = MutableState.OPEN;
                }

                // apply message or current state (if needed)
                if (!string.IsNullOrEmpty(message) || entity.State != newState)
                    this.riskRepository.SetState(entity, newState, message);
            }
        }

        /// <summary>
        /// Sync completion checks for WeitereTaetigkeiten
        /// </summary>
        private void WeitereTaetigkeiten()
        {
            IList<WeitereTaetigkeit> states = weitereTaetigkeitRepository.ListByState(ProcessStates);
            string message;
            MutableState newState;
            foreach (WeitereTaetigkeit entity in states)
            {
                // The completion flag is ignored here because WeitereTaetigkeiten have no extra
                // checks; only the base result is applied.
                ProcessTransmissionStates(entity, out newState, out message);

                // apply message or current state (if needed)
                if (!string.IsNullOrEmpty(message) || entity.State != newState)
                    this.weitereTaetigkeitRepository.SetState(entity, newState, message);
            }
        }

        /// <summary>
        /// Fills open, unfinished and transmitted counts for all three sample repositories, even
        /// though only LmProbenahme entities are re-checked by ProcessTaetigkeiten.
        /// </summary>
        public void UpdateStatisticsProbenahmen(ProcessNavigatorViewModel navigatorViewModel)
        {
            navigatorViewModel.OpenProbenahmeCount = probenahmeRepository.CountOpen();
            navigatorViewModel.UnfinishedBaseProbenahmeCount = probenahmeRepository.CountUnfinished();
            navigatorViewModel.TransmittedProbenahmeCount = probenahmeRepository.CountTransmitted();
            navigatorViewModel.OpenHygProbenahmeCount = hygProbenahmeRepository.CountOpen();
            navigatorViewModel.UnfinishedHygProbenahmeCount = hygProbenahmeRepository.CountUnfinished();
            navigatorViewModel.TransmittedHygProbenahmeCount = hygProbenahmeRepository.CountTransmitted();
            navigatorViewModel.OpenNrkpProbenahmeCount = nrkpProbenahmeRepository.CountOpen();
            navigatorViewModel.UnfinishedNrkpProbenahmeCount = nrkpProbenahmeRepository.CountUnfinished();
            navigatorViewModel.TransmittedNrkpProbenahmeCount = nrkpProbenahmeRepository.CountTransmitted();
        }

        /// <summary>
        /// Each statistics method queries its repositories directly and stores the results on the
        /// view model. It does not depend on a prior ProcessTaetigkeiten call, but reflects any
        /// states that call wrote.
        /// </summary>
        public void UpdateStatisticsKontrollen(ProcessNavigatorViewModel navigatorViewModel)
        {
            navigatorViewModel.OpenKontrollenCount = this.kontrolleRepository.CountOpen();
            navigatorViewModel.UnfinishedKontrollenCount = this.kontrolleRepository.CountUnfinished();
            navigatorViewModel.TransmittedKontrollenCount = this.kontrolleRepository.CountTransmitted();
        }

        public void UpdateStatisticsRisikobeurteilungen(ProcessNavigatorViewModel navigatorViewModel)
        {
            navigatorViewModel.OpenRiskAssessmentsCount = this.riskRepository.CountOpen();
            navigatorViewModel.UnfinishedRiskAssessmentsCount = this.riskRepository.CountUnfinished();
            navigatorViewModel.TransmittedRiskAssessmentsCount = this.riskRepository.CountTransmitted();
        }

        public void UpdateStatisticsWeitereTaetigkeiten(ProcessNavigatorViewModel navigatorViewModel)
        {
            navigatorViewModel.OpenWeitereTaetigkeitCount = this.weitereTaetigkeitRepository.CountOpen();
            navigatorViewModel.UnfinishedWeitereTaetigkeitCount = this.weitereTaetigkeitRepository.CountUnfinished();
            navigatorViewModel.TransmittedWeitereTaetigkeitCount = this.weitereTaetigkeitRepository.CountTransmitted();
        }

        /// <summary>
        /// Without a Betrieb, the method sums the repositories' CountOpen values. With a Betrieb,
        /// it lists the OPEN entities of that Betrieb in each repository and sums the list sizes.
        /// For example, 2 Kontrollen, 1 Probenahme and nothing else gives 3.
        /// </summary>
        public int OpenTaetigkeiten(Betrieb betrieb = null)
        {
            int ret;
            if (betrieb == null)
            {
                ret = kontrolleRepository.CountOpen()
                    + probenahmeRepository.CountOpen()
                    + hygProbenahmeRepository.CountOpen()
                    + nrkpProbenahmeRepository.CountOpen()
                    + riskRepository.CountOpen()
                    + weitereTaetigkeitRepository.CountOpen();
            }
            else
            {
                // Only MutableState.OPEN is counted here, so UNFINISHED or paused entities of the
                // Betrieb are excluded. The last result is materialized with ToList before
                // counting.
                ret = kontrolleRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count
                    + probenahmeRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count
                    + hygProbenahmeRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count
                    + nrkpProbenahmeRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count
                    + riskRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count
                    + weitereTaetigkeitRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).ToList().Count;
            }
            return ret;
        }

        /// <summary>
        /// Sums unfinished counts across all six repositories. Unlike OpenTaetigkeiten, it has no
        /// per-Betrieb filter.
        /// </summary>
        public int UnfinishedTaetigkeiten()
        {
            return kontrolleRepository.CountUnfinished()
                + probenahmeRepository.CountUnfinished()
                + hygProbenahmeRepository.CountUnfinished()
                + nrkpProbenahmeRepository.CountUnfinished()
                + riskRepository.CountUnfinished()
                + weitereTaetigkeitRepository.CountUnfinished();
        }

        #endregion
    }
}
