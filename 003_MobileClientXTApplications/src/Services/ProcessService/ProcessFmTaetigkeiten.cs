/*
 * Re-evaluates the transmission state of four kinds of FM activities and supplies their counts to
 * a navigator view model. ProcessTaetigkeiten runs the passes in a fixed order: Kontrollen,
 * Probenahmen, Risikobeurteilungen, then WeitereTaetigkeiten. Each pass loads the items in
 * ProcessStates, takes a starting state and message from the base class's
 * ProcessTransmissionStates, appends localized hints and writes back only on change. Order matters
 * because the risk-assessment pass reads Kontrolle states that the Kontrollen pass may just have
 * set. All methods share the repositories resolved once from the MEF container in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Domain;
using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;
using System.ComponentModel.Composition.Hosting;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Services.ProcessService
{
    public class ProcessFmTaetigkeiten : ProcessTaetigkeitenBase, IProcessTaetigkeiten
    {
        /// <summary>
        /// Used only to reload a Kontrolle's Betrieb with its Betriebsart list for the
        /// risk-assessment hint.
        /// </summary>
        private readonly IBetriebRepository betriebRepository;
        private readonly IFmProbenahmeRepository probenahmeRepository;
        private readonly IFmKontrolleRepository kontrolleRepository;
        private readonly IRiskAssessmentRepository riskRepository;
        /// <summary>
        /// Used to test whether a Betriebsbesuch exists for an activity; a null result triggers the
        /// CheckBetriebsBesuch hint.
        /// </summary>
        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;
        private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;

        /// <summary>
        /// GetExportedValue throws if the container does not export exactly one matching value, so
        /// construction fails before any processing.
        /// </summary>
        public ProcessFmTaetigkeiten(CompositionContainer container)
        {
            betriebRepository = container.GetExportedValue<IBetriebRepository>();
            probenahmeRepository = container.GetExportedValue<IFmProbenahmeRepository>();
            kontrolleRepository = container.GetExportedValue<IFmKontrolleRepository>();
            riskRepository = container.GetExportedValue<IRiskAssessmentRepository>();
            betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();
            weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
        }

        /// <summary>
        /// activities is dynamic, so its flags are bound at run time; a missing member throws only
        /// when a pass reaches it, and never when that pass has no items.
        /// </summary>
        public void ProcessTaetigkeiten(dynamic activities)
        {
            Kontrollen(activities);
            Probenahmen(activities);
            Risikobeurteilungen();
            WeitereTaetigkeiten();
        }

        private void Probenahmen(dynamic activities)
        {
            IList<FmProbenahme> taetigkeiten = probenahmeRepository.ListByState(ProcessStates);

            foreach (FmProbenahme taetigkeit in taetigkeiten)
            {
                string errorMessage;
                MutableState errorState;
                // The returned flag decides how failed checks change the state: when true they
                // downgrade it to UNFINISHED, when false the state from the base class stays.
                bool terminalState = ProcessTransmissionStates(taetigkeit, out errorState, out errorMessage);

                // Check, ob beim Betrieb ein Betriebsbesuch abgeschlossen wurde
                if (activities.CheckBetriebsBesuch && betriebsBesuchRepository.FindByTaetigkeitBase(taetigkeit, false) == null)
                {
                    // Example: an activity that is terminal and has no Betriebsbesuch becomes
                    // UNFINISHED and gets the CheckBetriebsBesuch text.
                    errorState = terminalState ? MutableState.UNFINISHED : errorState;
                    // The newline is added only when a message already exists, so "A" then "B"
                    // gives "A\nB" with no leading separator.
                    errorMessage += (string.IsNullOrEmpty(errorMessage) ? "" : "\n") + new LocTextExtension(DICTIONARY, "CheckBetriebsBesuch").ResolveValue();
                }
                // Check, ob die Tätigkeit als unvollständig beendet wurde
                if (activities.CheckUnfinishedState && taetigkeit.State == MutableState.UNFINISHED)
                {
                    // This check only adds a message; the state is left as it is.
                    errorMessage += (string.IsNullOrEmpty(errorMessage) ? "" : "\n") + new LocTextExtension(DICTIONARY, "TaetigkeitUnvollstaendig").ResolveValue();
                }

                // Writing is skipped when there is no message and the state is unchanged, so
                // untouched activities are not saved again.
                if (!string.IsNullOrEmpty(errorMessage) || taetigkeit.State != errorState)
                {
                    probenahmeRepository.SetState(taetigkeit, errorState, errorMessage);
                }
            }
        }

        private void Kontrollen(dynamic activities)
        {
            IList<FmKontrolle> taetigkeiten = kontrolleRepository.ListByState(ProcessStates);

            foreach (FmKontrolle eachTaetigkeit in taetigkeiten)
            {
                string errorMessage;
                MutableState errorState;
                bool terminalState = ProcessTransmissionStates(eachTaetigkeit, out errorState, out errorMessage);

                // Kontrolle der Kontrollart 110101 ohne verknüpfte Risikobeurteilung bei einem Risikobetrieb:
                // Hinweis, dass eine Risikobeurteilung hinzugefügt werden soll
                if (activities.AddRiskassessment2Kontrolle && !eachTaetigkeit.HasRiskAssessment && !eachTaetigkeit.IsNichtKontrolliert && eachTaetigkeit.KontrollArt.Code.Equals("110101"))
                {
                    // Reloads the Betrieb with BetriebsartList as the member to load, so the risk
                    // test below runs on that list.
                    Betrieb refetchedBetrieb = betriebRepository.FindById(eachTaetigkeit.Betrieb.Id, new MemberLoadOptions<Betrieb>().AddExclusiveMember(ex => ex.BetriebsartList));

                    // Any single risk Betriebsart is enough; an empty list gives no hint.
                    if (refetchedBetrieb.BetriebsartList.Any(v => v.IsRisikoBetriebsArt))
                    {
                        // Same downgrade rule as in Probenahmen: only a terminal state is turned
                        // into UNFINISHED.
                        errorState = terminalState ? MutableState.UNFINISHED : errorState;
                        errorMessage += (string.IsNullOrEmpty(errorMessage) ? "" : "\n") + new LocTextExtension(DICTIONARY, "AddRiskassessment").ResolveValue();
                    }
                }

                // Check, ob beim Betrieb ein Betriebsbesuch abgeschlossen wurde
                if (activities.CheckBetriebsBesuch && betriebsBesuchRepository.FindByTaetigkeitBase(eachTaetigkeit, false) == null)
                {
                    errorState = terminalState ? MutableState.UNFINISHED : errorState;
                    errorMessage += (string.IsNullOrEmpty(errorMessage) ? "" : "\n") + new LocTextExtension(DICTIONARY, "CheckBetriebsBesuch").ResolveValue();
                }

                if (!string.IsNullOrEmpty(errorMessage) || eachTaetigkeit.State != errorState)
                {
                    kontrolleRepository.SetState(eachTaetigkeit, errorState, errorMessage);
                }
            }
        }

        private void Risikobeurteilungen()
        {
            IList<RiskAssessmentResult> taetigkeiten = riskRepository.ListByState(ProcessStates);

            foreach (RiskAssessmentResult eachTaetigkeit in taetigkeiten)
            {
                string errorMessage;
                MutableState errorState;
                bool terminalState = ProcessTransmissionStates(eachTaetigkeit, out errorState, out errorMessage);

                // Check, on die Kontrolle, in welche die Risikobeurteilung mit eingeflossen ist, pausiert wurde
                FmKontrolle refetchedKontrolle = kontrolleRepository.FindById(eachTaetigkeit.Kontrolle.Id, null);

                if (refetchedKontrolle != null && refetchedKontrolle.State == MutableState.TRANSMISSION_PAUSED)
                {
                    // Unlike the other passes, a terminal state here becomes TRANSMISSION_PAUSED,
                    // holding the assessment back with its Kontrolle.
                    errorState = terminalState ? MutableState.TRANSMISSION_PAUSED : errorState;
                    errorMessage += (string.IsNullOrEmpty(errorMessage) ? "" : "\n") + new LocTextExtension(DICTIONARY, "AttachedKontrollePaused").ResolveValue();
                }
                else if (!terminalState && eachTaetigkeit.State == MutableState.TRANSMISSION_PAUSED)
                {
                    // Releases an assessment that is itself paused when its Kontrolle is no longer
                    // paused; example: Kontrolle OPEN and assessment TRANSMISSION_PAUSED gives
                    // OPEN.
                    errorState = MutableState.OPEN;
                }

                if (!string.IsNullOrEmpty(errorMessage) || eachTaetigkeit.State != errorState)
                {
                    riskRepository.SetState(eachTaetigkeit, errorState, errorMessage);
                }
            }
        }

        private void WeitereTaetigkeiten()
        {
            IList<WeitereTaetigkeit> taetigkeiten = weitereTaetigkeitRepository.ListByState(ProcessStates);

            foreach (WeitereTaetigkeit eachTaetigkeit in taetigkeiten)
            {
                string errorMessage;
                MutableState errorState;
                // The terminal flag is ignored; these activities get only the base-class state
                // handling, with no extra checks.
                ProcessTransmissionStates(eachTaetigkeit, out errorState, out errorMessage);

                if (!string.IsNullOrEmpty(errorMessage) || eachTaetigkeit.State != errorState)
                {
                    weitereTaetigkeitRepository.SetState(eachTaetigkeit, errorState, errorMessage);
                }
            }
        }

        public void UpdateStatisticsProbenahmen(ProcessNavigatorViewModel navigatorViewModel)
        {
            // Each call runs three repository counts and copies them into the view model; the
            // other three UpdateStatistics methods work the same way.
            navigatorViewModel.OpenProbenahmeCount = probenahmeRepository.CountOpen();
            navigatorViewModel.UnfinishedBaseProbenahmeCount = probenahmeRepository.CountUnfinished();
            navigatorViewModel.TransmittedProbenahmeCount = probenahmeRepository.CountTransmitted();
        }

        public void UpdateStatisticsKontrollen(ProcessNavigatorViewModel navigatorViewModel)
        {
            navigatorViewModel.OpenKontrollenCount = kontrolleRepository.CountOpen();
            navigatorViewModel.UnfinishedKontrollenCount = kontrolleRepository.CountUnfinished();
            navigatorViewModel.TransmittedKontrollenCount = kontrolleRepository.CountTransmitted();
        }

        public void UpdateStatisticsRisikobeurteilungen(ProcessNavigatorViewModel navigatorViewModel)
        {
            navigatorViewModel.OpenRiskAssessmentsCount = riskRepository.CountOpen();
            navigatorViewModel.UnfinishedRiskAssessmentsCount = riskRepository.CountUnfinished();
            navigatorViewModel.TransmittedRiskAssessmentsCount = riskRepository.CountTransmitted();
        }

        public void UpdateStatisticsWeitereTaetigkeiten(ProcessNavigatorViewModel navigatorViewModel)
        {
            navigatorViewModel.OpenWeitereTaetigkeitCount = weitereTaetigkeitRepository.CountOpen();
            navigatorViewModel.UnfinishedWeitereTaetigkeitCount = weitereTaetigkeitRepository.CountUnfinished();
            navigatorViewModel.TransmittedWeitereTaetigkeitCount = weitereTaetigkeitRepository.CountTransmitted();
        }

        /// <summary>
        /// Without a Betrieb the four global open counts are added; with one, the open lists for
        /// that Betrieb are loaded and their sizes added.
        /// </summary>
        public int OpenTaetigkeiten(Betrieb betrieb = null)
        {
            if (betrieb == null)
            {
                return kontrolleRepository.CountOpen() + probenahmeRepository.CountOpen() + riskRepository.CountOpen() + weitereTaetigkeitRepository.CountOpen();
            }

            // Example: 2 open Kontrollen, 0 Probenahmen, 1 risk assessment and 0 others for the
            // Betrieb gives 3.
            return kontrolleRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count
                + probenahmeRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count
                + riskRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count
                + weitereTaetigkeitRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count;
        }

        /// <summary>
        /// Adds the unfinished counts of all four repositories, with no Betrieb filter.
        /// </summary>
        public int UnfinishedTaetigkeiten()
        {
            return kontrolleRepository.CountUnfinished() + probenahmeRepository.CountUnfinished() + riskRepository.CountUnfinished() + weitereTaetigkeitRepository.CountUnfinished();
        }
    }
}
