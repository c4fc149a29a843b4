/*
 * Deletes local records older than retention periods taken from the user settings, for one
 * department, then removes old visits, deregistered businesses and history. Each cleanup step
 * reads its own settings and resolves its repository from the MEF container when it runs. Only the
 * process service is captured at construction. Separately, it stores a database name given to
 * StartOptimizeDatabase so that GetDatabaseToOptimize can hand it back later.
 */
namespace MobileClientXT.Applications.Services
{
    using System;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;

    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Applications.Services.ProcessService;
    using MobileClientXT.Foundation;
    using MobileClientXT.Persistence.Repositories;
    using MobileClientXT.Persistence.Services;

    [Export(typeof(ICleanUpService))]
    public class CleanUpService : ICleanUpService
    {
        private readonly IConfigurationService configService;
        private readonly IProcessService processService;
        private readonly CompositionContainer container;
        /// <summary>
        /// Null until StartOptimizeDatabase is first called. Nothing in this class acts on the
        /// stored name beyond storing and returning it.
        /// </summary>
        private string dataBaseToOptimize;

        /// <summary>
        /// IProcessService is resolved once here. All repositories and the visit service are
        /// resolved from the container on each cleanup call instead.
        /// </summary>
        [ImportingConstructor]
        public CleanUpService(CompositionContainer container, IConfigurationService configService)
        {
            this.configService = configService;
            this.container = container;
            processService = container.GetExportedValue<IProcessService>();
        }

        public void CleanUp(FbGlobal.MobilFachbereich fachbereich)
        {
            // With no department, nothing at all is deleted, including the categories that do not
            // depend on the department.
            if (fachbereich == FbGlobal.MobilFachbereich.None)
            {
                return;
            }

            // Fixed order. The department-specific activity deletions run first, and the business
            // deletion runs after all activity and visit deletions.
            CleanUpKontrollen(fachbereich);
            CleanUpProbenahmen(fachbereich);
            CleanUpRisikobeurteilungen();
            CleanUpWeitereTaetigkeiten();
            CleanUpBetriebsbesuche();
            CleanUpBetriebe();
            CleanUpHistorie();
        }

        /// <summary>
        /// Returns whatever the last StartOptimizeDatabase call stored, or null if it was never
        /// called.
        /// </summary>
        public string GetDatabaseToOptimize()
        {
            return dataBaseToOptimize;
        }

        public void StartOptimizeDatabase(string dbName)
        {
            dataBaseToOptimize = dbName;
        }

        private void CleanUpKontrollen(FbGlobal.MobilFachbereich fachbereich)
        {
            // A validity unit of dluNow disables this cleanup entirely rather than deleting
            // everything up to today.
            if (configService.GetUserSettings().KontrolleValidityUnit.Equals(DeadLineUnit.dluNow))
            {
                return;
            }

            var deadline = new Domain.DeadLine
                               {
                                   Unit = configService.GetUserSettings().KontrolleValidityUnit,
                                   Value = configService.GetUserSettings().KontrolleValidityValue
                               };
            // The retention length is subtracted from today at midnight. For example, a deadline
            // worth 30 days gives a cutoff 30 days before today, which is handed to DeleteB4Date.
            var cleanUpDate = DateTime.Today.AddDays(deadline.ConvertToDays * -1);
            // Only LM, FM and TAM have control repositories. Any other department value deletes
            // nothing here.
            switch (fachbereich)
            {
                case FbGlobal.MobilFachbereich.LM:
                    // RemoveAssociationsForTaetigkeit is passed as a delegate to the repository's
                    // date-based delete.
                    container.GetExportedValue<ILmKontrolleRepository>()
                             .DeleteB4Date(cleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
                    break;

                case FbGlobal.MobilFachbereich.FM:
                    container.GetExportedValue<IFmKontrolleRepository>()
                             .DeleteB4Date(cleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
                    break;

                case FbGlobal.MobilFachbereich.TAM:
                    container.GetExportedValue<ITamKontrolleRepository>()
                             .DeleteB4Date(cleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
                    break;
            }
        }

        private void CleanUpProbenahmen(FbGlobal.MobilFachbereich fachbereich)
        {
            // Only the general sampling unit is checked. If it is dluNow, the hygiene and NRKP
            // samplings are also skipped, whatever their own settings say.
            if (configService.GetUserSettings().ProbenahmeValidityUnit.Equals(DeadLineUnit.dluNow))
            {
                return;
            }

            var deadline = new Domain.DeadLine
                               {
                                   Unit = configService.GetUserSettings().ProbenahmeValidityUnit,
                                   Value = configService.GetUserSettings().ProbenahmeValidityValue
                               };
            var cleanUpDate = DateTime.Today.AddDays(deadline.ConvertToDays * -1);

            var hygDeadline = new Domain.DeadLine()
            {
                Unit = configService.GetUserSettings().HygProbenahmeValidityUnit,
                Value = configService.GetUserSettings().HygProbenahmeValidityValue
            };
            // The hygiene and NRKP cutoffs are computed for every department but are used only in
            // the LM branch.
            var hygCleanUpDate = DateTime.Today.AddDays(hygDeadline.ConvertToDays * -1);

            var nrkpDeadline = new Domain.DeadLine()
            {
                Unit = configService.GetUserSettings().NrkpProbenahmeValidityUnit,
                Value = configService.GetUserSettings().NrkpProbenahmeValidityValue
            };
            var nrkpCleanUpDate = DateTime.Today.AddDays(nrkpDeadline.ConvertToDays * -1);
                        
            switch (fachbereich)
            {
                case FbGlobal.MobilFachbereich.LM:
                    container.GetExportedValue<ILmProbenahmeRepository>()
                             .DeleteB4Date(cleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
                    // Precondition: the license's department settings must be
                    // LmFachbereichSettings. The result of the "as" cast is dereferenced without a
                    // null check.
                    LmFachbereichSettings settings = container.GetExportedValue<IConfigurationService>().GetLicenseInfo().GetFachbereichSettings() as LmFachbereichSettings;
                    // When sampling settings are global, the general cutoff replaces the
                    // hygiene-specific one. For example, a general cutoff 90 days back overrides a
                    // hygiene cutoff 30 days back.
                    hygCleanUpDate = settings.IsProbenahmeSettingsGlobal ? cleanUpDate : hygCleanUpDate;
                    container.GetExportedValue<IHygProbenahmeRepository>()
                             .DeleteB4Date(hygCleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
                    nrkpCleanUpDate = settings.IsProbenahmeSettingsGlobal ? cleanUpDate : nrkpCleanUpDate;
                    container.GetExportedValue<INrkpProbenahmeRepository>()
                             .DeleteB4Date(nrkpCleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
                    break;

                // FM deletes only general samplings. TAM and other departments delete no samplings
                // at all.
                case FbGlobal.MobilFachbereich.FM:
                    container.GetExportedValue<IFmProbenahmeRepository>()
                             .DeleteB4Date(cleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
                    break;
            }
        }

        /// <summary>
        /// Applies regardless of department, with its own validity setting.
        /// </summary>
        private void CleanUpRisikobeurteilungen()
        {
            if (configService.GetUserSettings().RisikoValidityUnit.Equals(DeadLineUnit.dluNow))
            {
                return;
            }

            var deadline = new Domain.DeadLine
                               {
                                   Unit = configService.GetUserSettings().RisikoValidityUnit,
                                   Value = configService.GetUserSettings().RisikoValidityValue
                               };
            var cleanUpDate = DateTime.Today.AddDays(deadline.ConvertToDays * -1);
            container.GetExportedValue<IRiskAssessmentRepository>()
                     .DeleteB4Date(cleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
        }

        private void CleanUpWeitereTaetigkeiten()
        {
            if (configService.GetUserSettings().WtValidityUnit.Equals(DeadLineUnit.dluNow))
            {
                return;
            }

            var deadline = new Domain.DeadLine
                               {
                                   Unit = configService.GetUserSettings().WtValidityUnit,
                                   Value = configService.GetUserSettings().WtValidityValue
                               };
            var cleanUpDate = DateTime.Today.AddDays(deadline.ConvertToDays * -1);
            container.GetExportedValue<IWeitereTaetigkeitRepository>()
                     .DeleteB4Date(cleanUpDate, container.GetExportedValue<IBetriebsBesuchService>().RemoveAssociationsForTaetigkeit);
        }

        private void CleanUpBetriebsbesuche()
        {
            // Uses a fixed one-month cutoff that no setting changes, and passes no association
            // callback.
            container.GetExportedValue<IBetriebsBesuchRepository>().DeleteB4Date(DateTime.Today.AddMonths(-1), null);
        }

        private void CleanUpBetriebe()
        {
            var betriebRepository = container.GetExportedValue<IBetriebRepository>();
            // A business is removed only if it is marked Deleted, has a deregistration date
            // strictly older than one month, and has zero open activities.
            var deleteCandidates = betriebRepository.ListByState(MutableState.Deleted)
                        .Where(
                            betrieb =>
                            betrieb.Abmeldedatum.HasValue && betrieb.Abmeldedatum < DateTime.Today.AddMonths(-1)
                            && processService.CountOpenTaetigkeiten(betrieb) == 0);

            // Because the Where is lazy, CountOpenTaetigkeiten runs for each business as this loop
            // reaches it.
            foreach (var betrieb in deleteCandidates)
            {
                betriebRepository.Delete(betrieb);
            }
        }

        private void CleanUpHistorie()
        {
            // The history cutoff comes from its own setting and, like the others, is disabled by
            // dluNow.
            if (configService.GetUserSettings().TaetigkeitHistorieValidityUnit.Equals(DeadLineUnit.dluNow))
            {
                return;
            }

            var deadline = new Domain.DeadLine
                               {
                                   Unit = configService.GetUserSettings().TaetigkeitHistorieValidityUnit,
                                   Value = configService.GetUserSettings().TaetigkeitHistorieValidityValue
                               };
            var cleanUpDate = DateTime.Today.AddDays(deadline.ConvertToDays * -1);
            // No association callback is passed for history entries, unlike the activity
            // repositories.
            container.GetExportedValue<ITaetigkeitHistorieRepository>().DeleteB4Date(cleanUpDate, null);
        }
    }
}
