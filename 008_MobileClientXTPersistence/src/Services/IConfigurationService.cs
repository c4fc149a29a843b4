/*
 * Besides user and Fachbereich settings, the service keeps sync dates and loads, validates and
 * stores the program license. It also answers whether individual activity types are enabled; these
 * checks sit with the license members. A support region covers support mode, the provided server
 * address and an encryption flag.
 */
using System;

namespace MobileClientXT.Persistence.Services
{
    using MobileClientXT.Domain.Settings;

    /// <summary>
    /// Interface Definition für den Zugriff auf gespeicherte und aktuelle Settings
    /// </summary>
    public interface IConfigurationService
    {
        #region * Accessing Settings

        void StoreUserSettings(UserSettings settings = null);

        /// <summary>
        /// GetLastSyncDate and SetLastSyncDate share an optional ident string; the setter's date is
        /// nullable and defaults to null.
        /// </summary>
        DateTime GetLastSyncDate(string ident = null);
        DateTime GetInitialSyncDate();
        void SetLastSyncDate(DateTime? lastSyncDate = null, string ident = null);

        UserSettings GetUserSettings();

        FachbereichUserSettings GetFbUserSettings();

        void ResetUserSettings();

        string GetUserSettingsFileName(bool includePath = true);

        #endregion

        #region * Accessing Lic-Settings
        bool LoadLicenseSettingsWithOldFormat(string fname);
        LicenseSettings GetLicenseInfo();

        /// <summary>
        /// A plain EventHandler, so subscribers get only EventArgs; license details come from
        /// GetLicenseInfo or GetLicenseValidationResult.
        /// </summary>
        event EventHandler LicenseLoaded;

        LicenseValidationResult LoadAndValidateLicense();

        bool IsProgramUnlicensed();

        /// <summary>
        /// Takes the license as a Base64 string and returns LicenseSettings; persisting it is the
        /// separate StoreUserLicense call.
        /// </summary>
        LicenseSettings LoadAndVerifyLicenseFromBase64String(string base64EncodedLic);

        void StoreUserLicense(LicenseSettings userLicenseSettings);

        LicenseValidationResult GetLicenseValidationResult();

        bool IsProbenahmeEnabled();
        bool IsHygProbenahmeEnabled();
        bool IsNrkpProbenahmeEnabled();
        bool IsProbenplanEnabled();
        bool IsNrkpProbenplanEnabled();
        bool IsHygProbenplanEnabled();
        bool IsKontrolleEnabled();
        bool IsRisikoBeurteilungEnabled();
        bool IsWeitereTaetigkeitEnabled();
        bool IsTaetigkeitenHistorieEnabled();

        bool IsNichtKontrolleEnabled();

        bool IsSynchronizedRecently();

        #endregion

        #region * Support

        void ActivateSupportMode(string token);
        bool IsSupportModeActive();

        string GetProvidedServerAddress();

        bool IsServerAddressProvided();

        bool IsEncryption();

        #endregion
    }
}
