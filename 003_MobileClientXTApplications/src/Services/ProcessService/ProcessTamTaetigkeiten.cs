/*
 * Runs a status pass over pending control, risk-assessment and other activity records, and feeds
 * counts of their states to the navigator view model. ProcessTaetigkeiten walks each record type
 * through its repository. For each record, ProcessTransmissionStates in the base class proposes a
 * new state and message. Type-specific checks may then hold the record back, and the repository's
 * SetState stores the result. Controls are processed first, and the risk pass then reads each
 * linked control's state back through the repository. The remaining methods read open, unfinished
 * and transmitted counts from the same repositories.
 */
namespace MobileClientXT.Applications.Services.ProcessService
{
    using System;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;

    using MobileClientXT.Domain;
    using MobileClientXT.Persistence.Repositories;
    using MobileClientXT.Applications.ViewModels;

    using WPFLocalizeExtension.Extensions;

    public class ProcessTamTaetigkeiten : ProcessTaetigkeitenBase, IProcessTaetigkeiten
    {
        private readonly IBetriebRepository betriebRepository;

        private readonly ITamKontrolleRepository kontrolleRepository;

        private readonly IRiskAssessmentRepository riskRepository;

        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;

        private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;

        public ProcessTamTaetigkeiten(CompositionContainer container)
        {
            // GetExportedValue throws when the container holds no export, or more than one, for
            // the contract, so construction fails unless every repository is registered exactly
            // once.
            this.betriebRepository = container.GetExportedValue<IBetriebRepository>();
            this.kontrolleRepository = container.GetExportedValue<ITamKontrolleRepository>();
            this.riskRepository = container.GetExportedValue<IRiskAssessmentRepository>();
            this.betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();
            this.weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
        }

        /// <summary>
        /// activities is dynamic, so its flags are bound at run time; an object lacking
        /// AddRiskassessment2Kontrolle or CheckBetriebsBesuch fails when Kontrollen reads them.
        /// </summary>
        public void ProcessTaetigkeiten(dynamic activities)
        {
            this.Kontrollen(activities);
            this.Risikobeurteilungen();
            this.WeitereTaetigkeiten();
        }

        private void Kontrollen(dynamic activities)
        {
            var kontrolleList = this.kontrolleRepository.ListByState(ProcessStates);

            foreach (var kontrolle in kontrolleList)
            {
                string description = null;
                MutableState newState;
                // The out description replaces the null above; doTransmit tells whether the base
                // logic would send this control, and only then can the checks below force
                // UNFINISHED.
                var doTransmit = this.ProcessTransmissionStates(kontrolle, out newState, out description);

                // Only controls of code 060101 that were carried out and have no risk assessment
                // yet are checked; the business is loaded with just its BetriebsartList.
                if (activities.AddRiskassessment2Kontrolle && !kontrolle.HasRiskAssessment && !kontrolle.IsNichtKontrolliert && kontrolle.KontrollArt.Code.Equals("060101"))
                {
                    var betrieb = this.betriebRepository.FindById(kontrolle.Betrieb.Id, new MemberLoadOptions<Betrieb>().AddExclusiveMember(ex => ex.BetriebsartList));
                    if (betrieb.BetriebsartList.Any(v => v.IsRisikoBetriebsArt))
                    {
                        // A control that would transmit is held back as UNFINISHED if any of its
                        // business types is a risk type; otherwise the base state stays and only
                        // the message is added.
                        newState = doTransmit ? MutableState.UNFINISHED : newState;

                        // Messages are joined with a line break: a null or empty description
                        // yields just the new text, while an existing "A" becomes "A", a line
                        // break, then the new text.
                        description += (string.IsNullOrEmpty(description) ? string.Empty : "\n")
                          + new LocTextExtension(DICTIONARY, "AddRiskassessment").ResolveValue();
                    }
                }

                // This check runs independently of the one above, so a control can collect both
                // messages; a missing visit record holds it back the same way.
                if (activities.CheckBetriebsBesuch && this.betriebsBesuchRepository.FindByTaetigkeitBase(kontrolle, false) == null)
                {
                    newState = doTransmit ? MutableState.UNFINISHED : newState;

                    description += (string.IsNullOrEmpty(description) ? string.Empty : "\n")
                     + new LocTextExtension(DICTIONARY, "CheckBetriebsBesuch").ResolveValue();
                }

                // Writes only when there is a message or a state change, so untouched records are
                // not rewritten.
                if (!string.IsNullOrEmpty(description) || kontrolle.State != newState)
                {
                    this.kontrolleRepository.SetState(kontrolle, newState, description);
                }
            }
        }

        private void Risikobeurteilungen()
        {
            var riskList = this.riskRepository.ListByState(ProcessStates);

            foreach (var risk in riskList)
            {
                string description = null;
                MutableState newState;
                var doTransmit = this.ProcessTransmissionStates(risk, out newState, out description);

                // Null load options fetch the linked control without extra members; if no control
                // is found, the else branch decides.
                var kontrolle = this.kontrolleRepository.FindById(risk.Kontrolle.Id, null);
                if (kontrolle != null && kontrolle.State == MutableState.TRANSMISSION_PAUSED)
                {
                    // A risk assessment follows its paused control: if it would transmit, it is
                    // paused too and gets a message.
                    newState = doTransmit ? MutableState.TRANSMISSION_PAUSED : newState;

                    description += (string.IsNullOrEmpty(description) ? string.Empty : "\n")
                      + new LocTextExtension(DICTIONARY, "AttachedKontrollePaused").ResolveValue();
                }
                else if (!doTransmit && risk.State == MutableState.TRANSMISSION_PAUSED)
                {
                    // Reached only when the linked control is not paused or not found: a paused
                    // risk assessment that the base logic would not send is reopened.
                    newState = MutableState.OPEN;
                }

                if (!string.IsNullOrEmpty(description) || risk.State != newState)
                {
                    this.riskRepository.SetState(risk, newState, description);
                }
            }
        }

        private void WeitereTaetigkeiten()
        {
            var tätigkeitList = this.weitereTaetigkeitRepository.ListByState(ProcessStates);

            foreach (var tätigkeit in tätigkeitList)
            {
                string description = null;
                MutableState newState;
                // Other activities have no extra checks, so the transmit flag is not used here.
                this.ProcessTransmissionStates(tätigkeit, out newState, out description);

                if (!string.IsNullOrEmpty(description) || tätigkeit.State != newState)
                {
                    this.weitereTaetigkeitRepository.SetState(tätigkeit, newState, description);
                }
            }
        }

        public void UpdateStatisticsProbenahmen(ProcessNavigatorViewModel navigatorViewModel)
        {
            // Sets the three control counters to zero without querying any repository.
            navigatorViewModel.OpenKontrollenCount = 0;
            navigatorViewModel.UnfinishedKontrollenCount = 0;
            navigatorViewModel.TransmittedKontrollenCount = 0;
        }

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
        /// Without a business, sums the repositories' open counts; with one, lists each type's OPEN
        /// records for that business and adds the list sizes, e.g. 2 controls, 1 risk assessment
        /// and 0 others give 3.
        /// </summary>
        public int OpenTaetigkeiten(Betrieb betrieb = null)
        {
            if (betrieb == null)
            {
                return this.kontrolleRepository.CountOpen() + this.riskRepository.CountOpen() + this.weitereTaetigkeitRepository.CountOpen();
            }
            else
            {
                return this.kontrolleRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count + this.riskRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count + this.weitereTaetigkeitRepository.ListByBetriebAndState(betrieb, new[] { MutableState.OPEN }).Count;
            }
        }

        /// <summary>
        /// Sums unfinished records of all three types, with no per-business filter.
        /// </summary>
        public int UnfinishedTaetigkeiten()
        {
            return this.kontrolleRepository.CountUnfinished() + this.riskRepository.CountUnfinished() + this.weitereTaetigkeitRepository.CountUnfinished();
        }
    }
}
