/*
 * Holds the licence configuration read from XML and answers feature questions from it. Most
 * Is...Licensed checks go through GetFachbereichSettings, which picks the first
 * FachbereichSettings entry whose runtime type matches FbGlobal.Current (LM, FM or TAM). Setting
 * SupportEmail also overwrites the static SupportAddress, which is shared by all instances, so the
 * last non-null value assigned applies across the process. The constructor supplies demo defaults,
 * and XmlSerializer overwrites them with any elements present in the XML.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using MobileClientXT.Foundation;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization.Formatters.Binary;

namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// The XML root element must be in this namespace for XmlSerializer to read the document as
    /// LicenseSettings.
    /// </summary>
    [XmlRoot(Namespace = "http://schema.mobil-license.example/schema/mobil/mobil-license")]
    public class LicenseSettings
    {
        [XmlAttribute("Version")]
        public String Version { get; set; }

        public String LicenseeName { get; set; }

        public LicenseType LicenseType { get; set; }

        /// <summary>
        /// XmlSerializer never writes static members, so this value is not part of the XML. It is
        /// shared process-wide and replaced through the SupportEmail setter.
        /// </summary>
        [XmlIgnore]
        public static string SupportAddress = "support@mobil-support.example";

        private string supportEmail;

        public string SupportEmail
        {
            get
            {
                return supportEmail;
            }
            set
            {
                supportEmail = value;
                // Assigning null keeps the previous shared SupportAddress, so clearing
                // SupportEmail does not reset it, although the instance field becomes null.
                SupportAddress = value ?? SupportAddress;
            }
        }
        
        /// <summary>
        /// Sets the settings for the allowed Fachbereiche.
        /// Related Fachbereich must be marked as valid (see below)
        /// </summary>
        [XmlArray]
        [XmlArrayItem(ElementName = "FmFachbereichSettings", Type = typeof(FmFachbereichSettings))]
        [XmlArrayItem(ElementName = "LmFachbereichSettings", Type = typeof(LmFachbereichSettings))]
        [XmlArrayItem(ElementName = "TamFachbereichSettings", Type = typeof(TamFachbereichSettings))]
        public FachbereichSettings[] FachbereichSettings { get; set; }

        public LicensedBetriebsSync LicensedBetriebsSync { get; set; }

        public bool AllowSyncSettingsModification { get; set; }

        public bool AllowPersonalSettingsModification { get; set; }

        public string LicensedBetriebExportRequestIdentifier { get; set; }

        public string LicensedBetriebExportRequestVersion { get; set; }

        [Obsolete("Moved to> Fachbereichsettings.IsShowUeberwacherInProbenplan")]
        public bool ShowUeberwacherInProbenplan { get; set; }

        /// <summary>
        /// When this is null, GetDaysUntilExpiration returns null rather than a day count.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Configuration of build-in Network-Synchronization-Scheduler
        /// </summary>
        public int SynchronizationInterval { get; set; }

        /// <summary>
        /// Forces an Update of the application (in AutoUpdateMode), if the 
        /// CreationDate of the application is older then the given parameter
        /// </summary>
        public int ForceUpdateInterval { get; set; }

        /// <summary>
        /// Activates internet services in the user interface. If not, menus and 
        /// related functions that are dealing with internet services like EMail etc. will
        /// be removed from user interface, no egress connections are possible
        /// </summary>
        public bool InternetServicesEnabled { get; set; }

        public bool ImagesEnabled { get; set; }

        public bool FilesEnabled { get; set; }

        public bool TextbausteineShowEnabled { get; set; }

        public bool TextbausteineEditEnabled { get; set; }

        public bool SyncLegacyTextbausteine { get; set; }

        public bool IsChangeSaveName { get; set; }

        public bool IsUpdateBetrieb { get; set; }

        public bool IsDisableEncryptionSettings { get; set; }

        public bool IsExportOnMobileEnabled { get; set; }

        public bool IsNotAutoSelectAttachmentDocument { get; set; }

        public bool RechtsnormenEnabled { get; set; }

        public string ApplicationTitle { get; set; }

        public string LogoTextPart1 { get; set; }

        public string LogoTextPart2 { get; set; }

        public string HomeScreenImageBase64 { get; set; }

        /// <summary>
        /// Flags not assigned here, such as RechtsnormenEnabled, IsChangeSaveName and
        /// IsDisableEncryptionSettings, start as false by language default.
        /// </summary>
        public LicenseSettings()
        {
            LicenseType = LicenseType.Demo;
            LicenseeName = "Nicht Lizensiert";
            LicensedBetriebsSync = LicensedBetriebsSync.Undefined;
            AllowSyncSettingsModification = true;
            AllowPersonalSettingsModification = true;
            LicensedBetriebExportRequestIdentifier = null;
            LicensedBetriebExportRequestVersion = null;
            ApplicationTitle = "Mobil Start";
            LogoTextPart1 = "Mobil";
            LogoTextPart2 = "Start";
            HomeScreenImageBase64 = "";
            SynchronizationInterval = -1;
            ForceUpdateInterval = -1;
            InternetServicesEnabled = false;
            ImagesEnabled = false;
            FilesEnabled = false;
            TextbausteineShowEnabled = true;
            TextbausteineEditEnabled = true;
            IsUpdateBetrieb = true;
            IsExportOnMobileEnabled = true;
        }

        public int? GetDaysUntilExpiration()
        {
            if (!ExpirationDate.HasValue) return null;

            DateTime currentDate = CommonUtils.GetDate(false);
            DateTime expirationDate = ExpirationDate.Value;

            // TimeSpan.Days drops the fractional part toward zero. An expiry 33 hours ahead gives
            // 1, and an expiry 10 hours in the past still gives 0.
            return expirationDate.Subtract(currentDate).Days;
        }

        /// <summary>
        /// Holds the result of the latest LM, FM or TAM lookup; for any other area
        /// GetFachbereichSettings returns null without changing it.
        /// </summary>
        FachbereichSettings fachbereichSettings;


        public FachbereichSettings GetFachbereichSettings()
        {
            if (FachbereichSettings == null) return null;
           
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    // FirstOrDefault takes the first array entry of the matching subclass, so
                    // later entries of the same type are ignored. If none matches, the result is
                    // null.
                    fachbereichSettings = FachbereichSettings.FirstOrDefault(fbs => fbs is LmFachbereichSettings);
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    fachbereichSettings = FachbereichSettings.FirstOrDefault(fbs => fbs is FmFachbereichSettings);
                    break;
                case FbGlobal.MobilFachbereich.TAM:
                    fachbereichSettings = FachbereichSettings.FirstOrDefault(fbs => fbs is TamFachbereichSettings);
                    break;
                // For any other FbGlobal value there are no area settings, so every licence check
                // below returns false.
                default:
                    return null;
            }

            return fachbereichSettings;
        }

        public ServerInterfaceDefinition GetDefaultGeneralSettingsServerExportDefintion()
        {
            return generalSettingsServerExpDef;
        }

        public ServerInterfaceDefinition GetDefaultPluginsExportDefintion()
        {
            return pluginsExpDef;
        }

        /// <summary>
        /// Fixed server export descriptions, built once per instance.
        /// GetDefaultGeneralSettingsServerExportDefintion and GetDefaultPluginsExportDefintion
        /// return these same objects on every call.
        /// </summary>
        readonly ServerInterfaceDefinition generalSettingsServerExpDef =
            new ServerInterfaceDefinition(
                "generalSettingsInstance",
                "generalSettings",
                (Type)null,
                typeof(External.Generated.generalSettingsType),
                "Allgemeine Einstellungen",
                "1.8");

        readonly ServerInterfaceDefinition pluginsExpDef =
            new ServerInterfaceDefinition(
                "pluginsInstance",
                "plugins",
                (Type)null,
                typeof(External.Generated.pluginsType),
                "Kundenspezifische Programm-Erweiterungen",
                "1.1");

        public Boolean IsCustomBetriebsExportRequestDefined()
        {
            // Both identifier and version must be non-empty. The constructor sets both to null, so
            // this stays false unless the XML supplies both.
            return (!String.IsNullOrEmpty(LicensedBetriebExportRequestIdentifier))
                && (!String.IsNullOrEmpty(LicensedBetriebExportRequestVersion));

        }

        /// <summary>
        /// The lookup is repeated on every GetFachbereichSettings call. Both missing area settings
        /// and a missing LicensedProcessBundles array give false.
        /// </summary>
        public bool IsProcessBundleLicensed(LicensedProcessBundle licensedProcessBundle)
        {
            Boolean found = false;
			if (GetFachbereichSettings() == null) return false;
            if (GetFachbereichSettings().LicensedProcessBundles != null)
                found = GetFachbereichSettings().LicensedProcessBundles.Contains(licensedProcessBundle);
            return found;
        }

        public bool IsBetriebsDetailLicensed(LicensedBetriebsDetail betriebsDetail)
        {
            Boolean found = false;
            if (GetFachbereichSettings() == null) return false;
            if (GetFachbereichSettings().LicensedBetriebsDetails != null)
                found = GetFachbereichSettings().LicensedBetriebsDetails.Contains(LicensedBetriebsDetail.lbdFull) ||
                        GetFachbereichSettings().LicensedBetriebsDetails.Contains(betriebsDetail);

            return found;
        }

        public Boolean IsBetriebsFilterLicensed(LicensedBetriebsFilter betriebsFilter)
        {
            Boolean found = false;
            if (GetFachbereichSettings() == null) return false;
            if (GetFachbereichSettings().LicensedBetriebsFilters != null)
                found = GetFachbereichSettings().LicensedBetriebsFilters.Contains(LicensedBetriebsFilter.lbfAll) ||
                        GetFachbereichSettings().LicensedBetriebsFilters.Contains(betriebsFilter);

            return found;
        }

        public bool IsPostProcessEnabled(PostProcessStep postProcessStep)
        {
            Boolean found = false;
            if (GetFachbereichSettings() == null) return false;
            if (GetFachbereichSettings().PostProcessSteps != null)
                found = GetFachbereichSettings().PostProcessSteps.Contains(postProcessStep);

            return found;
        }

        public bool IsKontrolleProcessStepEnabled(KontrolleProcessStepElement kontrolleProcessStep)
        {
            if (GetFachbereichSettings() == null) return false;
            // Unlike the other checks, a missing list here enables every step. Only an explicit
            // array restricts the steps, and an empty array disables all of them.
            if (GetFachbereichSettings().KontrolleProcessStepElements == null) return true;

            Boolean found = GetFachbereichSettings().KontrolleProcessStepElements.Any(kps => kps == kontrolleProcessStep);

            return found;
        }

        public string ConcatLicensedBetriebsDetails(string delimiter = ";")
        {
            // With no area settings this returns an empty string, but it returns null when the
            // list itself is missing, so callers must handle both. Otherwise it gives each
            // member's enum name joined by the delimiter, for example two members become
            // "First;Second".
            if (GetFachbereichSettings() == null) return "";
            if (GetFachbereichSettings().LicensedBetriebsDetails != null)
                return string.Join(delimiter, GetFachbereichSettings().LicensedBetriebsDetails.Select(x => x.ToString()));
            return null;
        }

        public string ConcatLicensedProcessBundle(string delimiter = ";")
        {
            // Follows the same return rules as ConcatLicensedBetriebsDetails, but applied to
            // LicensedProcessBundles.
            if (GetFachbereichSettings() == null) return "";
            if (GetFachbereichSettings().LicensedProcessBundles != null)
                return string.Join(delimiter, GetFachbereichSettings().LicensedProcessBundles.Select(x => x.ToString()));
            return null;
        }

        [XmlIgnore]
        public Boolean IsProbenahmeAttachmentsLicensed
        {
            get
            {
                // Requires settings for the active area: if GetFachbereichSettings returns null,
                // this property access on null throws.
                var attachments = GetFachbereichSettings().ProbenahmeAttachments;
                return attachments != null && attachments.Length > 0;
            }
        }

        public bool IsKontrolleExtensionLicensed(LicensedKontrolleExtension licensedKontrolleExtension)
        {
            // Has the same precondition as IsProbenahmeAttachmentsLicensed: the area settings must
            // exist, while a null KontrolleExtensions array gives false.
            return (GetFachbereichSettings().KontrolleExtensions != null) &&
                    GetFachbereichSettings().KontrolleExtensions.Contains(licensedKontrolleExtension);
        }

    }

}
