/*
 * Keeps the application's license and user settings in memory and answers feature questions from
 * the process bundles the license grants. The constructor first reads a server address from an
 * encrypted installer file, then starts with an empty LicenseSettings and loads user settings from
 * user-config.xml. The real license arrives only when LoadAndValidateLicense reads and
 * signature-checks the license XML and validates its expiry, version and content. On any failure
 * it falls back to a demo license. Last-synchronisation dates are kept as central config items in
 * the database, reached through the mapping service that is taken from the composition container
 * on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using NLog;
using System.Xml;
using System.Xml.Serialization;
// Export
using System.ComponentModel.Composition;
// CompositionContainer
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Migration;

namespace MobileClientXT.Persistence.Services
{
    [Export(typeof(IConfigurationService))]
    public class ConfigurationService : IConfigurationService
    {
        private readonly CompositionContainer container;
        private readonly IGuidService guidService;
        /// <summary>
        /// Name of the encrypted installer file in the application directory; only its
        /// ServerAddress node is read from it.
        /// </summary>
        private const string OLD_FORMAT_LICENSE_FILE_NAME = "Client.xli";
        // zentrale Einstellungen
        private const string CENTRAL_C_IDENT_LAST_SYNC = "LAST_SYNC";
        /// <summary>
        /// Together these three parts form the sentinel date from GetInitialSyncDate, which stands
        /// for "never synchronised".
        /// </summary>
        private const int INITIAL_SYNC_YEAR = 1900;
        private const int INITIAL_SYNC_MONTH = 1;
        private const int INITIAL_SYNC_DAY = 1;
        /// <summary>
        /// Live user settings. They are replaced by LoadUserSettings, ResetUserSettings or
        /// StoreUserSettings with an argument, and modified in place by OverrideUserSettings.
        /// </summary>
        private MobileClientXT.Domain.Settings.UserSettings currentUserSettings;
        /// <summary>
        /// Replaced as a whole by every license load; a failed LoadAndValidateLicense swaps in a
        /// demo license.
        /// </summary>
        private MobileClientXT.Domain.Settings.LicenseSettings currentLicenseSettings;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This is what GetLicenseValidationResult reports until LoadAndValidateLicense has run.
        /// </summary>
        private LicenseValidationResult currentLicenseValidationResult = LicenseValidationResult.licExpired;

        [ImportingConstructor]
        public ConfigurationService(CompositionContainer container, IGuidService guidService)
        {
            this.container = container;
            this.guidService = guidService;
            // Must run before any license load, because OverrideUserSettings reads the installer
            // address stored here.
            ReadInstallerProvidedSettings();

            // Stays an empty license until LoadAndValidateLicense runs, so feature checks made
            // before that call see whatever an empty LicenseSettings reports.
            currentLicenseSettings = new LicenseSettings();
            currentUserSettings = LoadUserSettings();

        }

        #region Lizenz Zugriff

        /// <summary>
        /// All feature checks ask the current license object, so they reflect whichever license was
        /// loaded last.
        /// </summary>
        public bool IsProbenahmeEnabled()
        {
            return (currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.ProzessSampling));
        }

        public bool IsHygProbenahmeEnabled()
        {
            // Requires both the sampling bundle and a non-empty HygProbenahmeForm in the settings
            // returned by GetFachbereichSettings.
            return ( IsProbenahmeEnabled() && !String.IsNullOrEmpty(currentLicenseSettings.GetFachbereichSettings().HygProbenahmeForm) );
        }


        public bool IsNrkpProbenahmeEnabled()
        {
            // Same rule as the previous check, applied to NrkpProbenahmeForm.
            return (IsProbenahmeEnabled() && !String.IsNullOrEmpty(currentLicenseSettings.GetFachbereichSettings().NrkpProbenahmeForm));
        }


        public bool IsNrkpProbenplanEnabled()
        {
            return currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.ProzessNrkpSamplingPlan);
        }


        public bool IsHygProbenplanEnabled()
        {
            return (currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.ProzessHygSamplingplan));
        }


        public bool IsProbenplanEnabled()
        {
            return currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.ProzessSamplingPlan);
        }

        public bool IsKontrolleEnabled()
        {
            return currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.ProzessControl);
        }

        public bool IsRisikoBeurteilungEnabled()
        {
            return currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.ProzessRiskAssessment);
        }

        public bool IsWeitereTaetigkeitEnabled()
        {
            return currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.ProzessOtherActivity);
        }

        public bool IsNichtKontrolleEnabled()
        {
            // True only when NICHTKONTROLLE and control are both licensed and the other-activity
            // bundle is not.
            return currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.NICHTKONTROLLE) && IsKontrolleEnabled() && ! IsWeitereTaetigkeitEnabled();
        }

        public bool IsTaetigkeitenHistorieEnabled()
        {
            return currentLicenseSettings.IsProcessBundleLicensed(LicensedProcessBundle.ProzessActivityHistory);
        }

        #endregion



        #region Update-Zugriff

        public bool IsSynchronizedRecently()
        {
            bool result;
            try
            {
                // Each branch below reads the last-sync date again. Only its calendar day counts
                // against SynchronizationInterval, while the 10-hour check uses the full
                // timestamp.
                DateTime lastSyncDate = GetLastSyncDate();
                // The sentinel means either that no last-sync item exists or that the database
                // query failed and returned null.
                if (lastSyncDate.Equals(GetInitialSyncDate()))
                {
                    // die DB hat sich noch nie synchronisiert
                    result = false;
                }
                else if (this.GetLicenseInfo().SynchronizationInterval < 0)
                {
                    // regulaere Synchronisation ohne Ablaufdatum
                    result = true;
                }
                else if (this.GetLicenseInfo().SynchronizationInterval - DateTime.Today.Subtract(new DateTime(GetLastSyncDate().Year, GetLastSyncDate().Month, GetLastSyncDate().Day)).Days <= 0)
                {
                    // Intervall erreicht: nur gueltig, wenn die letzte Synchronisation weniger als 10 Stunden zurueckliegt
                    result = DateTime.Now.Subtract(GetLastSyncDate()) < new TimeSpan(0, 10, 0, 0);
                }
                else
                {
                    // Reached while the interval still has days left: an interval of 7 with the
                    // last sync three days ago gives 7 - 3 = 4 > 0. With an interval of 0 and a
                    // sync today at 08:00, 0 - 0 = 0 takes the branch above instead, and at 15:00
                    // the 7 hours are still under the 10-hour limit.
                    result = true;
                }
            }
            catch (Exception)
            {
                // Any exception while reading dates or the license counts as recently
                // synchronised.
                result = true;
            }
            return result;
        }

        public DateTime GetInitialSyncDate()
        {
            return new DateTime(INITIAL_SYNC_YEAR/*1900*/, INITIAL_SYNC_MONTH/*1*/, INITIAL_SYNC_DAY/*1*/);
        }

        
        public DateTime GetLastSyncDate(string ident = null)
        {

            // Falls back to the sentinel when the query fails and gives a null list, or when no
            // item has the ident.
            DateTime result = GetInitialSyncDate();

            IList<CentralConfigItem> items = this.GetAllCentralConfigItems();
            if (items != null)
            {

                // A null or empty ident selects the default LAST_SYNC entry.
                if (String.IsNullOrEmpty(ident)) ident = CENTRAL_C_IDENT_LAST_SYNC;
                CentralConfigItem lastSyncItem = GetCentralConfigItemByIdent(items, ident);
                if (lastSyncItem != null)
                {
                    result = lastSyncItem.ValueDateTime;
                }
            }

            return result;
        }

        /// <summary>
        /// Stores the sync date under the given ident, or under LAST_SYNC by default. Write errors
        /// are logged inside StoreCentralConfigItem and are not reported back.
        /// </summary>
        public void SetLastSyncDate(DateTime? lastSyncDate = null, string ident = null)
        {

            // im Fehlerfall wird hier ein neues Objekt ohne ID erzeugt.
            string syncIdent = String.IsNullOrEmpty(ident) ? CENTRAL_C_IDENT_LAST_SYNC : ident;
            // Reuses the stored item with the same ident, so StoreCentralConfigItem updates that
            // item instead of adding a second one.
            CentralConfigItem item = GetCentralConfigItemByIdent(GetAllCentralConfigItems(), syncIdent);
            if (item == null) item = new CentralConfigItem();
            item.Ident = syncIdent;
            // Without a date, an existing item keeps its stored value and is only re-stamped by
            // StoreCentralConfigItem.
            if (lastSyncDate != null && lastSyncDate.HasValue)  item.ValueDateTime = lastSyncDate.Value;

            StoreCentralConfigItem(item);
        }

        #endregion


        #region UserSettings


        public void StoreUserSettings(UserSettings userSettings = null)
        {
            // Null keeps the current in-memory settings and simply writes them back.
            if (userSettings != null) currentUserSettings = userSettings;

            // Always writes to the full path inside the user settings directory.
            AdvancedSerializationService<UserSettings>.SaveToFile(GetUserSettingsFileName(true), currentUserSettings, null);
        }

        public void ResetUserSettings()
        {
            // Rereads the file and discards unsaved in-memory changes; a missing or unreadable
            // file yields fresh defaults.
            currentUserSettings = LoadUserSettings();
        }

        public string GetUserSettingsFileName(bool includePath = true)
        {
            if (includePath)
            {
                // The same directory call is used for the license file, so both files share one
                // directory.
                return System.IO.Path.Combine(CommonUtils.GetUserSettingsDirectory(true), "user-config.xml");
            }
            else
            {
                return "user-config.xml";
            }
        }


        public UserSettings GetUserSettings()
        {
            // Returns the live instance; changes to it reach the file only through
            // StoreUserSettings.
            return currentUserSettings;
        }

       


        public FachbereichUserSettings GetFbUserSettings()
        {
            // wenn null wird der default zurückgegeben
            return currentUserSettings.GetFachbereichUserSettings();
        }

        /// <summary>
        /// Lädt die UserSettings;
        /// </summary>
        /// <returns></returns>
        private UserSettings LoadUserSettings()
        {
            // Neuanlage!
            UserSettings userSettings = null;
            // Exception-Ablage
            Exception ex = null;
            // deserialisiere, bei Fehler gib die Exception im Log aus
            if (AdvancedSerializationService<UserSettings>.LoadFromFile( GetUserSettingsFileName(true), out userSettings, out ex))
            {
                return userSettings;
            }
            else
            {
                // A failed load that reports no exception is not logged.
                if (ex != null)
                {
                    // Fehler protokollieren! 
                    logger.Error("Fehler beim Laden der UserSettings: {0} -> {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "no inner exception");
                }
            }
            // Every failed load ends in fresh default settings.
            return new UserSettings();
        }

        #endregion

        private string GetLicenseFileName()
        {
            // A license file named on the command line wins when it exists; otherwise
            // user-license.xml in the user settings directory is used.
            string licenseFileName = CommonUtils.CommandLine_LicenseFileName;
            if (File.Exists(licenseFileName))
            {
                return licenseFileName;
            }

            return System.IO.Path.Combine(CommonUtils.GetUserSettingsDirectory(true), "user-license.xml");
        }

        public LicenseSettings GetLicenseInfo()
        {
            return currentLicenseSettings;
        }

        public event EventHandler LicenseLoaded;

        protected virtual void OnLicenseLoadedEvent(EventArgs e)
        {
            // Copies the delegate so that a concurrent unsubscribe cannot null it between the
            // check and the call.
            EventHandler handler = LicenseLoaded;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Decrypts the file at the given path and deserialises it as the current license. Any
        /// error is logged and gives false, and the previous license stays in place.
        /// </summary>
        public bool LoadLicenseSettingsWithOldFormat(string fname)
        {
            // VOR DER Migration
            string newLicenseFile = fname;
            bool result = false;
            if (File.Exists(newLicenseFile))
            {
                // Entschluesseln
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(LicenseSettings));
                    MemoryStream fs = CommonUtils.DecryptFileAES(newLicenseFile, null, null);

                    currentLicenseSettings = (LicenseSettings)ser.Deserialize(fs);
                    fs.Close();

                    result = true;
                }
                catch (Exception ex)
                {
                    logger.Info("20150701142652");
                    logger.Error(ex);
                }
            }
            return result;
        }

        private void ValidateLicense()
        {
            // Lizenz kann null sein, keine Lizenz gefunden?
            if (currentLicenseSettings == null) return; 

            // Test: Lizenz bereits abgelaufen?
            int? daysLeft = currentLicenseSettings.GetDaysUntilExpiration();
            // A license without an expiry gives null days and passes. Zero days left still passes,
            // while -1 throws.
            if (daysLeft.HasValue && daysLeft < 0     /* Lizenz darf noch NICHT abgelaufen sein */)
            {
                // Fehler!!!
                throw new LicenseExceptions.LicenseExpiredException();
            }

            // Test: Versionsprüfung
            Version licenseVersion;
            // Only the major and minor numbers must match: a 3.2 license is accepted by
            // application 3.2.x but refused by 3.3. A version string that cannot be parsed fails
            // as well.
            if (!Version.TryParse(currentLicenseSettings.Version, out licenseVersion) ||
                CommonUtils.GetApplicationVersion().Major != licenseVersion.Major ||
                CommonUtils.GetApplicationVersion().Minor != licenseVersion.Minor)
            {
                throw new LicenseExceptions.LicenseVersionException("Falsche Version der Lizenz: " + licenseVersion);
            }
        }

        private void ValidateContent()
        {
            // ... bei ungueltige Lizenzen nicht
            if (currentLicenseSettings != null)
            {
                // ... es muss Lizenzdetails geben
                if (currentLicenseSettings.FachbereichSettings == null ||
                    currentLicenseSettings.FachbereichSettings.Any() == false)
                {
                    // A license whose FachbereichSettings is null or empty counts as invalid
                    // content.
                    throw new LicenseExceptions.LicenseInvalidContentException();
                }
            }
        }

        private bool LoadNewLicenseFormat()
        {
            // NACH der Migration
            bool result = false;
            string newLicenseFile = GetLicenseFileName();
            if (File.Exists(newLicenseFile))
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(LicenseSettings));

                    // benutze fuer beides den Stream
                    FileStream fileIn = new FileStream(newLicenseFile, FileMode.Open, FileAccess.Read);
                    MemoryStream m = new MemoryStream();
                    // The file is copied into memory and closed, so the same bytes can be read
                    // twice: once for the signature check and once for deserialisation.
                    fileIn.CopyTo(m);
                    fileIn.Close();

                    // Stream zurueck an den Anfang
                    m.Position = 0;
                    // A failed signature returns false at once and leaves the current license
                    // unchanged.
                    if (CommonUtils.VerifySignature(m, true, "LicenseSettings"))
                    {
                        // Stream zurueck an den Anfang
                        m.Position = 0;
                        // Rewinding is needed again because the verification has already read
                        // through the stream.
                        currentLicenseSettings = (LicenseSettings)ser.Deserialize(m);
                    }
                    else
                    {
                        logger.Error("Verification of license xml failed");
                        return false;
                    }
                    result = true;
                }
                catch (Exception ex)
                {
                    // Exceptions from file access, verification or deserialisation are logged and
                    // give false.
                    logger.Info("20150701142701");
                    logger.Error(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the outcome and also stores it for GetLicenseValidationResult.
        /// </summary>
        public LicenseValidationResult LoadAndValidateLicense()
        {
            // Stays licInvalidFormat when the file is missing, unreadable or fails its signature
            // check.
            LicenseValidationResult result = LicenseValidationResult.licInvalidFormat;
            if (LoadNewLicenseFormat())
            {
                result = LicenseValidationResult.licOk;
                try
                {
                    // ValidateLicense runs first, so an expired or wrong-version license never
                    // overrides the server address. The content check comes after the override,
                    // and LicenseLoaded fires only when every step succeeds.
                    ValidateLicense();
                    OverrideUserSettings();
                    ValidateContent();
                    OnLicenseLoadedEvent(new EventArgs());
                }
                catch (LicenseExceptions.LicenseInvalidContentException exc1)
                {
                    logger.Info("20150701142713");
                    logger.Error(exc1);
                    result = LicenseValidationResult.licInvalidContent;
                }
                catch (LicenseExceptions.LicenseExpiredException exc2)
                {
                    logger.Info("20150701142715");
                    logger.Error(exc2);
                    result = LicenseValidationResult.licExpired;
                }
                catch (LicenseExceptions.LicenseVersionException exc3)
                {
                    logger.Info(exc3.Message + " [20151203103036]");
                    logger.Error(exc3);
                    result = LicenseValidationResult.licInvalidVersion;
                }

            }
            // Any result other than licOk replaces the license with a demo one, which
            // IsProgramUnlicensed then reports as unlicensed.
            if (result != LicenseValidationResult.licOk)
            {
                currentLicenseSettings = new LicenseSettings
                {
                    LicenseType = LicenseType.Demo,
                };
            }
            currentLicenseValidationResult = result;
            return result;
        }

        public LicenseValidationResult GetLicenseValidationResult()
        {
            return currentLicenseValidationResult;
        }

        private void OverrideUserSettings()
        {
            // Only an installer-provided address overrides the server address, and the change
            // stays in memory until StoreUserSettings is called.
            if (currentUserSettings != null && IsServerAddressProvided())
            {
                currentUserSettings.SyncSettings.ServerAddress = GetProvidedServerAddress();
            }
        }

        public bool IsProgramUnlicensed()
        {
            // Also true when GetFachbereichSettings returns null.
            return (currentLicenseSettings.LicenseType == LicenseType.Demo) ||
                (currentLicenseSettings.GetFachbereichSettings() == null);
        }

        public LicenseSettings LoadAndVerifyLicenseFromBase64String(string base64EncodedLic)
        {
            LicenseSettings licenseSettings = null;
            // Convert.FromBase64String throws FormatException on malformed input, and nothing in
            // this method catches it.
            MemoryStream licenseStream = new MemoryStream(Convert.FromBase64String(base64EncodedLic));
            licenseStream.Position = 0;

            // Unlike LoadNewLicenseFormat, this neither stores the result nor runs the validation
            // steps, and a bad signature throws LicenseVerificationFailedException.
            if (CommonUtils.VerifySignature(licenseStream, false, "LicenseSettings"))
            {
                // Aus Stream deserialisieren
                XmlSerializer ser = new XmlSerializer(typeof(LicenseSettings));
                licenseStream.Position = 0;
                licenseSettings = (LicenseSettings)ser.Deserialize(licenseStream);
                return licenseSettings;
            }
            else
            {
                throw new LicenseExceptions.LicenseVerificationFailedException();
            }
        }


        /// <summary>
        /// Serialises the license to XML in memory and rewinds it so CreateLocalLicense reads from
        /// the start. The in-memory current license is not changed.
        /// </summary>
        public void StoreUserLicense(LicenseSettings userLicenseSettings)
        {
            // serialisieren und als Datei ablegen 
            MemoryStream s = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(typeof(LicenseSettings));

            ser.Serialize(s, userLicenseSettings);
            s.Position = 0;

            // Writing the license is left to CreateLocalLicense; a false result becomes
            // LicenseNotAvailableException.
            if (!CommonUtils.CreateLocalLicense(s))
            {
                throw new LicenseExceptions.LicenseNotAvailableException();
            }
        }

        #region Zentrale Einstellungen

        //vorläufige Lösung

        private CentralConfigItem GetCentralConfigItemByIdent(IList<CentralConfigItem> items, string ident)
        {

            if (items == null) return null;

            // Takes the first item whose Ident matches exactly, using an ordinal, case-sensitive
            // comparison; a null list gives null.
            return items.Where(x => String.Equals(x.Ident, ident)).FirstOrDefault();
        }

        private void StoreCentralConfigItem(CentralConfigItem item)
        {
            try
            {
                // An empty Id marks a new item: before the insert it gets a normalised GUID and
                // identical created and updated stamps.
                if (String.IsNullOrEmpty(item.Id))
                {
                    item.Id = guidService.GenerateNormalizedGuid();
                    item.CreatedOn = DateTime.Now;
                    item.UpdatedOn = item.CreatedOn;
                    container.GetExportedValue<DBMappingServiceIBatis>().Mapper.Insert("insertCentralConfigItem", item);
                }
                else
                {
                    item.UpdatedOn = DateTime.Now;
                    container.GetExportedValue<DBMappingServiceIBatis>().Mapper.Update("updateCentralConfigItem", item);
                }
            }
            catch
            {
                // Any failure of the insert or update is logged at info level and not rethrown.
                logger.Info("Erste Synchronisation auf jungfraeulichem System!");
            }
        }

        private IList<CentralConfigItem> GetAllCentralConfigItems()
        {
            try
            {
                // The mapping service is resolved from the container on each call, and any failure
                // returns null instead of throwing.
                return container.GetExportedValue<DBMappingServiceIBatis>().Mapper.QueryForList<CentralConfigItem>("getAllCentralConfigItems", null);
            }
            catch
            {
                return null;
            }
        }


        #endregion

        #region Einstellungen dürfen lokal geändert werden (ohne Synchronisation)

        /// <summary>
        /// Midnight of the day on which support mode was last activated.
        /// </summary>
        private DateTime? supportTokenActiveSince = null;

        public void ActivateSupportMode(string token)
        {
            // An invalid token also turns support mode off.
            if (CommonUtils.CheckSupportToken(token))
            {
                var today = DateTime.Now;
                // Support-Anmeldung _am genutzten Tag_ erneuert - null heißt: Support ist deaktiviert
                supportTokenActiveSince = new DateTime(today.Year, today.Month, today.Day);
            }
            else
            {
                supportTokenActiveSince = null;
            }
        }



        /// <summary>
        /// Gibt true wenn supportTokenActiveSince bestimmt und der heutige Tag das Support-Datum ist
        /// </summary>
        /// <returns></returns>
        public bool IsSupportModeActive()
        {
            var today = DateTime.Now;
            // Support mode lasts only for the calendar day of activation: activated at 23:00, it
            // ends at midnight.
            if (
                supportTokenActiveSince != null &&
                today.Day == supportTokenActiveSince.Value.Day &&
                today.Month == supportTokenActiveSince.Value.Month &&
                today.Year == supportTokenActiveSince.Value.Year
                )
                return true;
            return false;
        }

        #endregion
        #region Einstellungen vom Installer für das wichtige Setup vorgegeben

        /// <summary>
        /// Null until ReadInstallerProvidedSettings finds the installer file; an empty value counts
        /// as not provided.
        /// </summary>
        private string installerProvidedServerAddress = null;

        private void ReadInstallerProvidedSettings()
        {
            try
            {
                // Only the ServerAddress node is read from the decrypted XML; any failure is
                // logged and leaves the address null.
                string fname = Path.Combine(CommonUtils.GetApplicationDirectory(), OLD_FORMAT_LICENSE_FILE_NAME);
                if (File.Exists(fname))
                {
                    var fs = CommonUtils.DecryptFileAES(fname, null, null);
                    XmlDocument doc = CommonUtils.GetXmlDocument(fs);
                    if (doc != null)
                    {
                        installerProvidedServerAddress = CommonUtils.GetXmlNodeText(doc, "//ServerAddress");
                        logger.Info("ServerAddress provided by installer: {0}", installerProvidedServerAddress);
                    }

                }
            }
            catch (Exception ex)
            {
                logger.Info("20150701142728");
                logger.Error(ex);
            }

        }

        public string GetProvidedServerAddress()
        {
            return installerProvidedServerAddress;
        }

        public bool IsServerAddressProvided()
        {
            return !String.IsNullOrEmpty(installerProvidedServerAddress);
        }

        #endregion


        #region Encryption Configuration

        public bool IsEncryption()
        {
            // Encryption is on unless the license disables it, and the user's document-encryption
            // flag turns it on even then.
            return (!currentLicenseSettings.IsDisableEncryptionSettings || currentUserSettings.IsDocumentEncrypt);
        }

        #endregion
    }

}
