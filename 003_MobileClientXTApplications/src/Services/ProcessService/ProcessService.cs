/*
 * Runs the post-processing that follows a data change for the active Fachbereich and keeps the
 * navigator and shell view models in step with license and settings. ProcessTaetigkeiten drives
 * the flow: it hands license-derived flags to the Fachbereich-specific processor, reopens or
 * pauses multi-day Betriebsbesuche, rolls over auto-number counters in the user settings, and then
 * refreshes the navigator statistics. UpdateAppTitleAndCustomerLayout rebuilds the navigator's
 * message list from sync, plugin, disk and license state. When the license changed, it also
 * rebuilds the titles, logos and welcome image. The constructor pulls all collaborators from the
 * MEF container once, while the per-Fachbereich processors are created lazily and cached.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Dynamic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.CSharp.RuntimeBinder;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Applications.Services.ProcessService
{
    [Export(typeof(IProcessService))]
    public class ProcessService : IProcessService
    {
        /// <summary>
        /// Kept after construction so that processors and the application version string can be
        /// resolved from it later.
        /// </summary>
        private readonly CompositionContainer container;

        private readonly IConfigurationService configurationService;
        private readonly IPluginPermissionManager pluginPermissionManager;
        private readonly ProcessNavigatorViewModel navigatorViewModel;
        private readonly ShellViewModel shellViewModel;
        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;

        /// <summary>
        /// One cached processor per Fachbereich, each null until TaetigkeitenProcessor first needs
        /// it.
        /// </summary>
        private IProcessTaetigkeiten taetigkeitenLmProcessor;
        private IProcessTaetigkeiten taetigkeitenFmProcessor;
        private IProcessTaetigkeiten taetigkeitenTamProcessor;

		static Logger logger = LogManager.GetCurrentClassLogger();

		readonly I18N i18N = new I18N("MobileClientXT.Applications:Loc.ProcessServiceRes");

        [ImportingConstructor]
        public ProcessService(CompositionContainer container)
        {
            // Every collaborator is resolved eagerly, so each must already be exportable from the
            // container when MEF builds this service.
            this.container = container;
            configurationService = container.GetExportedValue<IConfigurationService>();
            pluginPermissionManager = container.GetExportedValue<IPluginPermissionManager>();
            navigatorViewModel = container.GetExportedValue<ProcessNavigatorViewModel>();
            shellViewModel = container.GetExportedValue<ShellViewModel>();
            betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();
        }

        /// <summary>
        /// Picks the processor for FbGlobal.Current on every access, so a Fachbereich change takes
        /// effect on the next call while processors created earlier stay cached for a switch back.
        /// For any other Fachbereich value it returns null, and callers use the result directly.
        /// </summary>
        private IProcessTaetigkeiten TaetigkeitenProcessor
        {
            get
            {
                switch (FbGlobal.Current)
                {
                    case FbGlobal.MobilFachbereich.LM: 
                        return taetigkeitenLmProcessor ?? (taetigkeitenLmProcessor = new ProcessLmTaetigkeiten(container));
                    case FbGlobal.MobilFachbereich.FM: 
                        return taetigkeitenFmProcessor ?? (taetigkeitenFmProcessor = new ProcessFmTaetigkeiten(container));
                    case FbGlobal.MobilFachbereich.TAM: 
                        return taetigkeitenTamProcessor ?? (taetigkeitenTamProcessor = new ProcessTamTaetigkeiten(container));
                    default:
                        return null;
                }
            }
        }


        public void ProcessTaetigkeiten()
        {
            // Options travel as an ExpandoObject so each processor reads only the members it
            // knows; a missing or mistyped member surfaces as a RuntimeBinderException, which is
            // what the handlers below catch.
            dynamic expando = new ExpandoObject();
            // True only when the RiskassessmentToKontrolle post-process step is enabled and the
            // ProzessControl bundle is licensed.
            expando.AddRiskassessment2Kontrolle = configurationService.GetLicenseInfo().IsPostProcessEnabled(PostProcessStep.RiskassessmentToKontrolle) && configurationService.GetLicenseInfo().IsProcessBundleLicensed(LicensedProcessBundle.ProzessControl);
            expando.CheckBetriebsBesuch = true;

            // Each step has its own try, so a binder failure in one is logged and the remaining
            // steps still run; other exception types are not caught here.
            try
            {
                TaetigkeitenProcessor.ProcessTaetigkeiten(expando);
            }
            catch (RuntimeBinderException exception)
            {
                logger.Error("Die Nachbearbeitung der fachbereichsspezifischen Taetigkeiten ist fehlgeschlagen: " + exception.Message);
            }

            try
            {
                ProcessBetriebsBesuche();
            }
            catch (RuntimeBinderException exception)
            {
                logger.Error("Die Nachbearbeitung der Fachbereichuebergreifenden Taetigkeiten ist fehlgeschlagen: " + exception.Message);
            }

            try
            {
                ProcessSettings();
            }
            catch (RuntimeBinderException exception)
            {
                logger.Error("Die Nachbearbeitung der Einstellungen ist fehlgeschlagen: " + exception.Message);
            }

            // Runs after the three steps and outside any handler, so statistics are refreshed even
            // when a step logged an error.
            UpdateStatistics();
        }

        private void ProcessBetriebsBesuche()
        {
            // Nothing is changed unless multi-day Betriebsbesuche are enabled for the Fachbereich.
            if (!configurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled)
                return;

            // Only visits that are open, paused or in Probleme are reconsidered.
            var betriebsBesuche = betriebsBesuchRepository.ListByStateWithSimpleTaetigkeiten(new[] { MutableState.OPEN, MutableState.GemeldetPause, MutableState.Probleme });

            foreach (var bb in betriebsBesuche)
            {
                // A visit with at least one Taetigkeit in a valid transmission state is reopened,
                // and SetState is skipped when it is already OPEN.
                if (bb.TaetigkeitList.Any(associatedTaetigkeit => MobileClientXT.Domain.Transferable.GetValidTransimissionStates().Contains(associatedTaetigkeit.TaetigkeitBase.State)))
                {
                    if (bb.State != MutableState.OPEN)
                        betriebsBesuchRepository.SetState(bb, MutableState.OPEN);
                }
                else if (bb.TaetigkeitList.Any(associatedTaetigkeit => !(associatedTaetigkeit.TaetigkeitBase.State == MutableState.Probleme)))
                {
                    // Reached only when no Taetigkeit is transmittable and at least one is not in
                    // Probleme; the visit is then paused with the localized TransmissionPaused
                    // text. When every Taetigkeit is in Probleme, or the list is empty, the visit
                    // keeps its state.
                    if (bb.TaetigkeitList.All(associatedTaetigkeit => !MobileClientXT.Domain.Transferable.GetValidTransimissionStates().Contains(associatedTaetigkeit.TaetigkeitBase.State)))
                        betriebsBesuchRepository.SetState(bb, MutableState.GemeldetPause, i18N.Loc("TransmissionPaused"));
                }
            }
        }


        /// <summary>
        /// Each enabled counter whose auto-reset date has passed is set to 0, and its date moves
        /// forward by exactly one year. If a date lags several years behind, each later call resets
        /// the counter again until the date lies in the future.
        /// </summary>
        public void ProcessSettings()
        {
            if (configurationService.GetUserSettings().IsAutoProvideNumber && configurationService.GetUserSettings().IsAutoResetNumber && configurationService.GetUserSettings().AutoResetNumberDate < DateTime.Now)
            {
                configurationService.GetUserSettings().LastProvidedNumber = 0;
                configurationService.GetUserSettings().AutoResetNumberDate = configurationService.GetUserSettings().AutoResetNumberDate.AddYears(1);
            }

            if (configurationService.GetUserSettings().IsAutoProvideFmNumber && configurationService.GetUserSettings().IsAutoResetFmNumber && configurationService.GetUserSettings().AutoResetFmNumberDate < DateTime.Now)
            {
                configurationService.GetUserSettings().LastProvidedFmNumber = 0;
                configurationService.GetUserSettings().AutoResetFmNumberDate = configurationService.GetUserSettings().AutoResetFmNumberDate.AddYears(1);
            }

            if (configurationService.GetUserSettings().IsAutoProvideHygNumber && configurationService.GetUserSettings().IsAutoResetHygNumber && configurationService.GetUserSettings().AutoResetHygNumberDate < DateTime.Now)
            {
                configurationService.GetUserSettings().LastProvidedNumber = 0;
                configurationService.GetUserSettings().AutoResetHygNumberDate = configurationService.GetUserSettings().AutoResetHygNumberDate.AddYears(1);
            }

            if (configurationService.GetUserSettings().IsAutoProvideNrkpNumber && configurationService.GetUserSettings().IsAutoResetNrkpNumber && configurationService.GetUserSettings().AutoResetNrkpNumberDate < DateTime.Now)
            {
                configurationService.GetUserSettings().LastProvidedNumber = 0;
                configurationService.GetUserSettings().AutoResetNrkpNumberDate = configurationService.GetUserSettings().AutoResetNrkpNumberDate.AddYears(1);
            }
        }


        /// <summary>
        /// Hands the navigator view model to the active processor for each of its four statistic
        /// groups.
        /// </summary>
        public void UpdateStatistics()
        {
            TaetigkeitenProcessor.UpdateStatisticsProbenahmen(navigatorViewModel);
            TaetigkeitenProcessor.UpdateStatisticsKontrollen(navigatorViewModel);
            TaetigkeitenProcessor.UpdateStatisticsRisikobeurteilungen(navigatorViewModel);
            TaetigkeitenProcessor.UpdateStatisticsWeitereTaetigkeiten(navigatorViewModel);
        }

        /// <summary>
        /// The message list is cleared and rebuilt on every call, but the licensee text, titles,
        /// logos and welcome image are updated only when licenseChanged is true.
        /// </summary>
        public void UpdateAppTitleAndCustomerLayout(bool licenseChanged = true, string info = null)
        {
            var licenseInfo = configurationService.GetLicenseInfo();

            // These are the fallbacks used without Fachbereich settings; otherwise key becomes the
            // Fachbereich id and loct its localized "<id>_Name" text.
            var key = i18N.Loc("KeinFB");
            var loct = i18N.Loc("KeinFB");
            FachbereichSettings fachbereichSettings = licenseInfo.GetFachbereichSettings();
            if (fachbereichSettings != null)
            {
                key = fachbereichSettings.GetId();
                loct = i18N.Loc(string.Format("{0}_Name", fachbereichSettings.GetId()));
            }

            navigatorViewModel.Meldungen.Clear();

            // The plugin hint is checked only when sync is recent, so at most one of these two
            // messages appears.
            if (!configurationService.IsSynchronizedRecently())
            {
                navigatorViewModel.Meldungen.Add(new Tuple<string, Brush>(i18N.Loc("SyncRequired"), Brushes.DarkGreen));
            }
            else if (pluginPermissionManager.GetAllPermissions().Count == 0 && licenseInfo.LicenseType != LicenseType.NotAValidated)
            {
                navigatorViewModel.Meldungen.Add(new Tuple<string, Brush>(i18N.Loc("PluginsRequired"), Brushes.DarkGreen));
            }

            // Free space in MB on the user settings directory. Below 1 it is only logged, below
            // 250 a red warning is added, and below 500 a green hint; for example, 300 yields the
            // hint and 100 the warning.
            float freeHardDiskSpace = CommonUtils.GetFreeDiskSpaceInMb(CommonUtils.GetUserSettingsDirectory(true));

            if (freeHardDiskSpace < 1f)
            {
                logger.Info(string.Concat("Free DiskSpace: ", freeHardDiskSpace, " >>> Keine Berechtigung ? "));
            }
            else if (freeHardDiskSpace < 250f)
            {
                navigatorViewModel.Meldungen.Add(new Tuple<string, Brush>(i18N.Loc("DiskSpaceLow", freeHardDiskSpace), Brushes.Red));
                logger.Info(string.Concat("Free DiskSpace: ", freeHardDiskSpace));
            }
            else if (freeHardDiskSpace < 500f)
            {
                navigatorViewModel.Meldungen.Add(new Tuple<string, Brush>(i18N.Loc("DiskSpaceHint", freeHardDiskSpace), Brushes.DarkGreen));
                logger.Info(string.Concat("Free DiskSpace: ", freeHardDiskSpace));
            }

            // Set here as well because the method may return at the licenseChanged check just
            // below.
            navigatorViewModel.HasMeldungen = navigatorViewModel.Meldungen.Count > 0;


            if (!licenseChanged)
                return;
            // Titeltext Anwendung
            var applicationVersion = string.Format("Version: {0} - {1}", container.GetExportedValue<string>("ApplicationVersion"), loct);

            // Titeltext Lizenznehmer
            navigatorViewModel.Licensee = string.Concat(applicationVersion, " - ", licenseInfo.LicenseeName);

            // Because && binds before ||, this is true for every subscription license, or when an
            // expiry day count exists and is under 6; 5 days gives true, 6 gives false.
            bool isError = licenseInfo.LicenseType == LicenseType.SubscriptionBased || licenseInfo.GetDaysUntilExpiration() != null && licenseInfo.GetDaysUntilExpiration() < 6;

            // Licensierungsinfo
            var info2 = "";
            // Only demo and subscription licenses add a status text; for subscriptions the text
            // follows the validation result, and any other result is reported as no license.
            switch (licenseInfo.LicenseType)
            {
                case LicenseType.NotAValidated:
                    info2 = i18N.Loc("Version_Demo");
                    break;
                case LicenseType.SubscriptionBased:
                    switch (configurationService.GetLicenseValidationResult())
                    {
                        case LicenseValidationResult.licExpired:
                            info2 = i18N.Loc("Version_LicenseExpired");
                            break;
                        case LicenseValidationResult.licInvalidVersion:
                            info2 = i18N.Loc("Version_LicenseVersion");
                            break;
                        default:
                            info2 = i18N.Loc("Version_NoLicense");
                            break;
                    }
                    break;
            }
            if (!string.IsNullOrEmpty(info2))
            {
                navigatorViewModel.Meldungen.Add(new Tuple<string, Brush>(info2, isError ? Brushes.DarkRed : Brushes.DarkBlue));
            }

            // Licensierungslaufzeit
            if (licenseInfo.GetDaysUntilExpiration() != null)
            {
                // Added whenever an expiry day count exists, coloured OrangeRed or DarkBlue by the
                // same isError rule.
                string info3 = i18N.Loc("LicenseExpire", licenseInfo.GetDaysUntilExpiration().ToString());
                navigatorViewModel.Meldungen.Add(new Tuple<string, Brush>(info3, isError ? Brushes.OrangeRed : Brushes.DarkBlue));
            }

            // Recomputed because license messages may have been added since the first count.
            navigatorViewModel.HasMeldungen = navigatorViewModel.Meldungen.Count > 0;

            // Titelleiste Anwendung
            shellViewModel.AppTitle = string.Format("{0} (Version {2}) - {1}", licenseInfo.ApplicationTitle, key, container.GetExportedValue<string>("ApplicationVersion"));

            // Titelzeile Menu
            shellViewModel.LogoTitleText1 = licenseInfo.LogoTextPart1;
            shellViewModel.LogoTitleText2 = licenseInfo.LogoTextPart2;
            shellViewModel.IsRechtsnormenActive = licenseInfo.RechtsnormenEnabled;

            // Logo
            navigatorViewModel.LogoTitleText1 = licenseInfo.LogoTextPart1;
            navigatorViewModel.LogoTitleText2 = licenseInfo.LogoTextPart2;

            // ProcessView-Image
            SetupWelcomeScreen(licenseInfo.HomeScreenImageBase64);

            // Kanton Wappen
            string fileName;
            // The left logo is replaced only when a crest file is found; otherwise the previous
            // image stays.
            var crest = CommonUtils.GetCrestFile(out fileName);
            if (crest != null)
            {
                navigatorViewModel.LogoImageLeft = crest;
            }
        }

        /// <summary>
        /// A null or empty string leaves the current home-screen logo unchanged, and text that is
        /// not valid Base64 makes Convert.FromBase64String throw a FormatException.
        /// </summary>
        private void SetupWelcomeScreen(string base64CodedImage)
        {
            if (!string.IsNullOrEmpty(base64CodedImage))
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // The stream source must be assigned between BeginInit and EndInit for the
                // BitmapImage to use it.
                bitmap.StreamSource = new System.IO.MemoryStream(Convert.FromBase64String(base64CodedImage));
                bitmap.EndInit();
                navigatorViewModel.HomeScreenLogo = bitmap;
            }
        }

        /// <summary>
        /// A null betrieb is passed to the processor unchanged.
        /// </summary>
        public int CountOpenTaetigkeiten(Betrieb betrieb = null)
        {
            return TaetigkeitenProcessor.OpenTaetigkeiten(betrieb);
        }

        public int CountUnfinishedTaetigkeiten()
        {
            return TaetigkeitenProcessor.UnfinishedTaetigkeiten();
        }
    }
}
