/*
 * Applies the general settings received during a sync to the stored user license. ImportEntity
 * sets the external time, loads and verifies the license carried in the settings, and overwrites
 * its feature flags and intervals from the settings. It then narrows each licensed Fachbereich to
 * the process bundles that both the license and the settings allow, and stores the result through
 * the configuration service. Fachbereiche that the settings leave out or report as faulty are
 * dropped from the stored license, and a missing supervisor is collected in ImporterWarnings.
 * PrepareProcessor clears those warnings, and any failure during the import deletes the stored
 * license file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Persistence.Services.LicenseExceptions;

namespace MobileClientXT.Applications.Services.ImportProcessors
{
    public class ImportProcessorGeneralSettings : AbstractImportProcessor
    {
        private readonly I18N i18N;
        private readonly IConfigurationService configurationService;
        /// <summary>
        /// Localized format string whose {0} receives the Fachbereich id; the empty initializer is
        /// always replaced in the constructor.
        /// </summary>
        private readonly string supervisorMessage = "";

        public ImportProcessorGeneralSettings(CompositionContainer container) : base(container)
        {
            configurationService = container.GetExportedValue<IConfigurationService>();

            i18N = new I18N("MobileClientXT.Applications:Loc.ImportProcessorGeneralSettingsRes");
            ImporterWarnings = new List<string>();
            supervisorMessage = i18N.Loc("SupervisorFB", "{0}");
        }

        /// <summary>
        /// One warning per Fachbereich reported with a missing supervisor; ImportEntity only
        /// appends, and only PrepareProcessor empties the list.
        /// </summary>
        public List<string> ImporterWarnings { get; private set; }

        public void ImportEntity(generalSettingsType settings)
        {
            try
            {
                // The timestamp is applied only when the generated Specified flag shows it was
                // present in the data.
                if (settings.timestampSpecified)
                {
                    CommonUtils.SetExternalTime(settings.timestamp);
                }

                // A null or empty Lizenz throws LicenseNotAvailableException, which the catch
                // below handles like any other failure, so the old license file is deleted.
                if (!string.IsNullOrEmpty(settings.Lizenz))
                {
                    // The license arrives as a Base64 string and is loaded and verified before any
                    // of its fields are changed.
                    var license = configurationService.LoadAndVerifyLicenseFromBase64String(settings.Lizenz);

                    // Einstellungen aus Resource Settings in Lizenzdatei aktualisieren, da diese durch
                    // Aktualisierung der App etc. immer auf den aktuellsten Stand gebracht werden.
                    license.Version = CommonUtils.GetApplicationVersion().ToString();
                    // Each Specified && value pair yields false when the element was absent, so an
                    // omitted flag turns the feature off.
                    license.ImagesEnabled = settings.BilderSpecified && settings.Bilder;
                    license.FilesEnabled = settings.DateienSpecified && settings.Dateien;
                    license.InternetServicesEnabled = settings.InternetDiensteSpecified && settings.InternetDienste;
                    license.SynchronizationInterval = settings.SynchronizationInterval;
                    license.ForceUpdateInterval = settings.UpdateInterval;
                    // Inverted default: an absent UpdateIpBetrieb leaves update mode on, and only
                    // an explicit false turns it off.
                    license.IsUpdateBetrieb = !settings.UpdateIpBetriebSpecified || settings.UpdateIpBetrieb;
                    // A null support address keeps the one already in the license.
                    license.SupportEmail = settings.supportAdresse ?? license.SupportEmail;

                    // Rechtsnormen can only be kept or switched off here; a license without them
                    // is never enabled by the settings.
                    if (license.RechtsnormenEnabled && settings.RechtsnormenAktivSpecified)
                    {
                        license.RechtsnormenEnabled = settings.RechtsnormenAktiv;
                    }

                    // true maps to Ignore and false to Upload; when the element is absent the
                    // license value stays unchanged.
                    if (settings.ClearAllBetriebeSpecified)
                    {
                        license.LicensedBetriebsSync = settings.ClearAllBetriebe
                            ? LicensedBetriebsSync.Ignore
                            : LicensedBetriebsSync.Upload;
                    }

                    // Once the Changed flag is set, later imports leave
                    // IsAutoGenerateAttachmentDocument as it is.
                    if (!configurationService.GetUserSettings().IsAutoGenerateAttachmentDocumentChanged)
                    {
                        configurationService.GetUserSettings().IsAutoGenerateAttachmentDocument = !license.IsNotAutoSelectAttachmentDocument;
                        configurationService.GetUserSettings().IsAutoGenerateAttachmentDocumentChanged = true;
                    }

                    // Only Fachbereiche added to this list survive, because it replaces the
                    // license's FachbereichSettings at the end.
                    var licensedFachbereiche = new List<FachbereichSettings>();

                    foreach (var licensedFachbereich in license.FachbereichSettings)
                    {
                        // Matches by comparing the settings' Typ as a string with the license id,
                        // case-sensitively, taking the first match.
                        var gsFachbereich = settings.Fachbereiche?.FirstOrDefault(gsfb => string.Equals(gsfb.Typ.ToString(), licensedFachbereich.GetId()));

                        // A licensed Fachbereich missing from the settings, or every one of them
                        // when Fachbereiche is null, is dropped from the license.
                        if (gsFachbereich == null)
                            continue;

                        if (gsFachbereich.Item is LizenzFachbereichTypeFachbereichValide)
                        {
                            var fachbereich = gsFachbereich.Item as LizenzFachbereichTypeFachbereichValide;

                            // The new bundle list keeps a licensed bundle only if the matching
                            // flag is present and true; for example, a license with ProzessControl
                            // and ProzessSampling, ProzessKontrolle true and ProzessProbenahme
                            // absent, ends with just ProzessControl.
                            var licenedProcessBundle = new List<LicensedProcessBundle>();

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessControl) &&
                                fachbereich.ProzessKontrolleSpecified &&
                                fachbereich.ProzessKontrolle)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessControl);

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessSampling) &&
                                fachbereich.ProzessProbenahmeSpecified &&
                                fachbereich.ProzessProbenahme)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessSampling);

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessSamplingPlan) &&
                                fachbereich.ProzessProbenplanSpecified &&
                                fachbereich.ProzessProbenplan)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessSamplingPlan);

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessRiskAssessment) &&
                                fachbereich.ProzessRisikobeurteilungSpecified &&
                                fachbereich.ProzessRisikobeurteilung)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessRiskAssessment);

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessOtherActivity) &&
                                fachbereich.ProzessWeitereTaetigkeitSpecified &&
                                fachbereich.ProzessWeitereTaetigkeit)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessOtherActivity);

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessOtherActivity) &&
                                fachbereich.ProzessWeitereTaetigkeitOhneBetriebSpecified &&
                                fachbereich.ProzessWeitereTaetigkeitOhneBetrieb)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessOtherActivity);

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessNrkpSamplingPlan) &&
                                fachbereich.ProzessNrkpProbenplanSpecified &&
                                fachbereich.ProzessNrkpProbenplan)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessNrkpSamplingPlan);

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessHygSamplingplan) &&
                                fachbereich.ProzessHygProbenplanSpecified &&
                                fachbereich.ProzessHygProbenplan)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessHygSamplingplan);

                            // Activity documents need no flag in the settings and stay whenever
                            // the license has them.
                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessActivityDocuments))
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessActivityDocuments);

                            if (licensedFachbereich.LicensedProcessBundles.Contains(LicensedProcessBundle.ProzessActivityHistory) &&
                                fachbereich.ProzessTaetigkeitHistorieSpecified &&
                                fachbereich.ProzessTaetigkeitHistorie)
                                licenedProcessBundle.Add(LicensedProcessBundle.ProzessActivityHistory);

                            licensedFachbereich.IsEmailAdresseKontrollbericht = fachbereich.AnzeigeEmailAdressePruefberichtSpecified && fachbereich.AnzeigeEmailAdressePruefbericht;

                            licensedFachbereich.LicensedProcessBundles = licenedProcessBundle.ToArray();
                            licensedFachbereich.AnzeigeOwiKennzeichen = fachbereich.AnzeigeOWISpecified && fachbereich.AnzeigeOWI;
                            licensedFachbereich.IsGesetzVisible = fachbereich.AnzeigeGesetzSpecified && fachbereich.AnzeigeGesetz;
                            // Unlike the flags around it, an absent AnzeigeVerstossZeitraum keeps
                            // the license value instead of setting false.
                            if (fachbereich.AnzeigeVerstossZeitraumSpecified)
                            {
                                licensedFachbereich.IsVerstossZeitraumVisible = fachbereich.AnzeigeVerstossZeitraum;
                            }
                            licensedFachbereich.IsShowUeberwacherInProbenplan = fachbereich.ShowUeberwacherInProbenplanSpecified && fachbereich.ShowUeberwacherInProbenplan;
                            licensedFachbereich.IsOpenTeilprobenCount = fachbereich.HygTeilprobenCountSpecified && fachbereich.HygTeilprobenCount;

                            licensedFachbereiche.Add(licensedFachbereich);
                        }
                        else if (gsFachbereich.Item is LizenzFachbereichTypeFehler)
                        {
                            // A Fehler item is never added to the list, so this Fachbereich leaves
                            // the stored license whether or not a warning is raised.
                            var fachbereich = gsFachbereich.Item as LizenzFachbereichTypeFehler;

                            if (fachbereich.UeberwacherFehltSpecified && fachbereich.UeberwacherFehlt)
                            {
                                logger.Warn(supervisorMessage, licensedFachbereich.GetId());
                                ImporterWarnings.Add(string.Format(supervisorMessage, licensedFachbereich.GetId()));
                            }
                        }
                    }

                    // Storing happens only after every Fachbereich was processed; an exception
                    // before this point leaves nothing stored.
                    license.FachbereichSettings = licensedFachbereiche.ToArray();
                    configurationService.StoreUserLicense(license);
                } else
                {
                    throw new LicenseNotAvailableException();
                }

            } catch (Exception ex)
            {
                // Exceptions are not rethrown, so ImportEntity returns normally after a failure.
                logger.Info("20150701142538");
                logger.Error(ex);

                // Hat Lizenzübernahme nicht funktioniert, die alte Lizenz entfernen, damit ein Anwender sich nicht unter einer alten Lizenz
                // anmelden kann.
                File.Delete(Path.Combine(CommonUtils.GetUserSettingsDirectory(true), "user-license.xml"));
            }
        }

        public override void PrepareProcessor()
        {
            // Clears warnings from a previous run so each sync reports only its own.
            ImporterWarnings.Clear();
        }

        /// <summary>
        /// Nothing runs after the sync; the warnings stay readable until the next PrepareProcessor.
        /// </summary>
        public override void FinalizeProcessor(SyncJobResult result)
        {
        }
    }
}
