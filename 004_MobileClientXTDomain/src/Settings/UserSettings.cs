/*
 * Holds one user's application preferences as an XML-serializable object, with the constructor
 * setting the defaults. XmlSerializer runs the parameterless constructor first and then assigns
 * only what the XML contains, so the defaults remain for settings absent from stored data.
 * Per-area settings sit in a polymorphic array. GetFachbereichUserSettings picks the entry for the
 * area in FbGlobal.Current and appends a fresh one on first use, so later calls and later
 * serialization see it. UserChecklistConfig pairs a checklist id with a title width for the
 * checklist configuration array.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;

namespace MobileClientXT.Domain.Settings
{
    public class UserSettings
    {
        public UserSettings()
        {
            UIScaleFactor = 1;
            
            PictureViewSize = 300;
            PictureQuality = 70;
            IsPresetUploadPictures = true;

            IsKontrollBarometerVisible = false;
            IsRiskCheckListResultVisible = true;

            IsBetriebsstaetteHidden = false;
            SyncSettings = new SyncSettings();

            Culture = "de-DE";
            // Both folders are resolved from the current user's environment when the object is
            // built, so loaded data lacking these elements gets the folders of the machine it is
            // loaded on.
            PictureDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            FileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            IsUserDbEncryptionDisableOverride = false;

            LastProvidedNumber = 0;
            LastProvidedHygNumber = 0;
            LastProvidedNrkpNumber = 0;
            LastProvidedFmNumber = 0;

            VisibleItemsConstraint = 3;
            MapServices = false;
            IsEmailImmediate = false;
            GtinServices = false;
            
            SpellCheck = false;

            IsOnScreenKeyboardEnabled = false;
            IsClipboardEnabled = false;
            // Starts with one sample note text, which stays in place when loaded data does not set
            // ClipboardTexts.
            ClipboardTexts = new[]
                                 {
                                 "Diese Funktion bietet eine einfache und schnell zugreifbare Möglichkeit zur Ablage von Notizen.",
                                 };
            IsExportOnMobile = true;
            IsImportFromMobile = true;
            OnScreenKeyboardPath = null;

            // An empty array rather than null, so callers can enumerate PreselectedKbs without a
            // null check as long as nothing assigns null.
            PreselectedKbs = new string[]{};
            
            ProvideLocationInfo = false;
            
            IsKbPreselection = false;
            
            IsPrintPrefered = true;
            IsSavePrefered = false;
            IsEmailPrefered = false;
            IsExtEditPrefered = false;

            IsSingleAssignVerstoss = true;
            IsKontrolleVerstossbehebungVorbelegung = false;
            // The preset deadline starts as value 0 in unit dluNow, next to
            // IsKontrolleVerstossbehebungVorbelegung, which is set to false just above.
            KontrolleVerstossbehebungVorbelegung = new DeadLine
                                                       {
                                                       Unit = DeadLineUnit.dluNow,
                                                       Value = 0,
                                                       };

            // Each validity unit starts at dluNow, while the matching ValidityValue properties are
            // not set and stay 0, so every validity deadline defaults to zero in unit dluNow.
            TaetigkeitHistorieValidityUnit = DeadLineUnit.dluNow;
            KontrolleValidityUnit = DeadLineUnit.dluNow;
            ProbenahmeValidityUnit = DeadLineUnit.dluNow;
            HygProbenahmeValidityUnit = DeadLineUnit.dluNow;
            NrkpProbenahmeValidityUnit = DeadLineUnit.dluNow;
            RisikoValidityUnit = DeadLineUnit.dluNow;
            WtValidityUnit = DeadLineUnit.dluNow;
            
            IsWarnSignWeitereTaetigkeit = true;
            IsWarnSignKontrolle = true;
            IsWarnSignProbenahme = true;
            IsWarnSignNrkpProbenahme = true;
            IsWarnSignHygProbenahme = true;
            
            IsPresetDefaultsOnChecklist = false;
            IsAutoGenerateChecklistDocument = true;
            IsAutoGenerateAttachmentDocument = true;
            CopyCountKontrolle = 1;
            CopyCountProbenahme = 1;
            CopyCountRisikobeurteilung = 1;

            IsViewProbenplanDetail = true;
            IsViewNrkpProbenplanDetail = true;
            IsViewHygProbenplanDetail = true;
            
            
            IsPresetUhrzeitKontrolle = true;
            IsPresetUhrzeitEndeKontrolle = false;

            KontrollpunktCatalogOrder = 0;

            IsAutoProvideNumber = false;
            IsAutoProvideHygNumber = false;
            IsAutoProvideNrkpNumber = false;
            
            // Automatic resets start off. Each reset date starts as today's date at the moment of
            // construction, and stored values replace it on load.
            IsAutoResetNumber = false;
            IsAutoResetHygNumber = false;
            IsAutoResetNrkpNumber = false;
            IsAutoResetFmNumber = false;
            AutoResetNumberDate = DateTime.Today;
            AutoResetHygNumberDate = DateTime.Today;
            AutoResetNrkpNumberDate = DateTime.Today;
            AutoResetFmNumberDate = DateTime.Today;

            IsDocumentEncrypt = true;
            IsPrefixTextFeststellung = true;
            
            // default of the enum is its member with numeric value 0, so the initial area depends
            // on how FbGlobal.MobilFachbereich is declared.
            SelectedProductLine = default(FbGlobal.MobilFachbereich);

            PrintScale = 100;
        }

        #region application settings

        public float UIScaleFactor { get; set; }

        public int DocumentZoomLevel { get; set; }

        public int PictureViewSize { get; set; }
        public int PictureQuality { get; set; }
        public bool IsPresetUploadPictures { get; set; }

        public SyncSettings SyncSettings { get; set; }
        public SyncMode LastActiveSyncMode { get; set; }

        public string Culture { get; set; }
        public string PictureDirectory { get; set; }
        public bool IsWindows10 { get; set; }
        public string PictureAppPath { get; set; }
        public string DocumentDirectory { get; set; }
        public string FileDirectory { get; set; }
        public string UserDbDirectory { get; set; }

        public bool IsUserDbEncryptionDisableOverride { get; set; }

        public bool IsSavePrefered { get; set; }
        public bool IsPrintPrefered { get; set; }
        public bool IsEmailPrefered { get; set; }
        public bool IsExtEditPrefered { get; set; }

        public int VisibleItemsConstraint { get; set; }

        public bool MapServices { get; set; }
        public bool IsEmailImmediate { get; set; }
        public bool GtinServices { get; set; }

        //Rechtschreibung
        public bool SpellCheck { get; set; }

        public bool IsOnScreenKeyboardEnabled { get; set; }
        public string OnScreenKeyboardPath { get; set; }
        public string ActiveSignatureProvider { get; set; }
        public bool IsExportOnMobile { get; set; }
        public bool IsImportFromMobile { get; set; }

        public bool IsHighContrastStartPageEnabled { get; set; }

        public LicensedBetriebsSync LastBetriebsSync { get; set; }

        public bool IsBetriebsstaetteHidden { get; set; }

        #endregion

        #region kontrolle

        public DeadLineUnit KontrolleValidityUnit { get; set; }
        public int KontrolleValidityValue { get; set; }

        public bool IsKontrolleVerstossbehebungVorbelegung { get; set; }
        public DeadLine KontrolleVerstossbehebungVorbelegung { get; set; }

        public bool IsWarnSignKontrolle { get; set; }

        public bool IsKbPreselection { get; set; }

        public bool IsSingleAssignVerstoss { get; set; }

        public bool IsPresetDefaultsOnChecklist { get; set; }

        public bool IsAutoGenerateChecklistDocument { get; set; }

        public bool IsAutoGenerateAttachmentDocument { get; set; }

        public bool IsAutoGenerateAttachmentDocumentChanged { get; set; }

        public int CopyCountKontrolle { get; set; }

        public bool IsPresetUhrzeitKontrolle { get; set; }
        
        public bool IsPresetUhrzeitEndeKontrolle { get; set; }

        //Ist eine Checkliste für alle Verstöße der Kontrolle verantwortlich, wird in den Einstellungen
        //konfiguriert, ob diese automatisch verstößig geschaltet werden sollen.
        public bool IsKontrollpunktAutoVerstoss { get; set; }

        //Mit der in den Einstellungen gewählten Reihenfolge werden die Kontrollen angeordnet. 
        public int KontrollpunktCatalogOrder { get; set; }

        public bool IsPrefixTextFeststellung { get; set; }

        #endregion

        #region autonumbering

        //Labor Probenahme
        //Labor Analysebefund
        public int LastProvidedNumber { get; set; }

        //Hygiene Probenahme
        //Hygiene Analysebefund
        public int LastProvidedHygNumber { get; set; }

        //NRKP Probenahme
        public int LastProvidedNrkpNumber { get; set; }

        //Futtermittel - Nicht unterstützt
        public int LastProvidedFmNumber { get; set; }

        public bool IsAutoProvideNumber { get; set; }
        public bool IsAutoProvideHygNumber { get; set; }
        public bool IsAutoProvideNrkpNumber { get; set; }
        /// <summary>
        /// Not set in the constructor, so false by default, like the other auto-provide flags.
        /// </summary>
        public bool IsAutoProvideFmNumber { get; set; }

        public bool IsAutoResetNumber { get; set; }
        public bool IsAutoResetHygNumber { get; set; }
        public bool IsAutoResetNrkpNumber { get; set; }
        public bool IsAutoResetFmNumber { get; set; }
        /// <summary>
        /// These are non-nullable DateTime values, so an unset one would be DateTime.MinValue; the
        /// constructor avoids that by starting each at DateTime.Today.
        /// </summary>
        public DateTime AutoResetNumberDate { get; set; }
        public DateTime AutoResetHygNumberDate { get; set; }
        public DateTime AutoResetNrkpNumberDate { get; set; }    
        public DateTime AutoResetFmNumberDate { get; set; }
        
        #endregion autonumbering

        #region probenahme
        public DeadLineUnit ProbenahmeValidityUnit { get; set; }
        public int ProbenahmeValidityValue { get; set; }

        public DeadLineUnit HygProbenahmeValidityUnit { get; set; }
        public int HygProbenahmeValidityValue { get; set; }

        public DeadLineUnit NrkpProbenahmeValidityUnit { get; set; }
        public int NrkpProbenahmeValidityValue { get; set; }

        public bool IsWarnSignProbenahme { get; set; }

        public bool IsWarnSignHygProbenahme { get; set; }

        public bool IsWarnSignNrkpProbenahme { get; set; }

        public int CopyCountProbenahme { get; set; }
        public int CopyCountHygProbenahme { get; set; }
        public int CopyCountNrkpProbenahme { get; set; }

        public bool IsViewProbenplanDetail { get; set; }

        public bool IsViewNrkpProbenplanDetail { get; set; }

        public bool IsViewHygProbenplanDetail { get; set; }
        #endregion

        #region risikobeurteilung

        public bool IsKontrollBarometerVisible { get; set; }

        public bool IsRiskCheckListResultVisible { get; set; }

        public DeadLineUnit RisikoValidityUnit { get; set; }
        public int RisikoValidityValue { get; set; }

        public int CopyCountRisikobeurteilung { get; set; }

        #endregion risikobeurteilung

        #region weitere Tätigkeiten

        public DeadLineUnit WtValidityUnit { get; set; }

        public int WtValidityValue { get; set; }

        public bool IsWarnSignWeitereTaetigkeit { get; set; }

        #endregion weitere Tätigkeiten

        public FbGlobal.MobilFachbereich SelectedProductLine { get; set; }

        /// <summary>
        /// XmlArray names the wrapping element, and XmlSerializer writes each string as a child
        /// element inside it.
        /// </summary>
        [XmlArray("PreselectedKbs")]
        public string[] PreselectedKbs { get; set; }

        public bool IsDocumentEncrypt { get; set; }
        public bool ProvideLocationInfo { get; set; }
        public string FilenameTemplate { get; set; }
        public string PicturenameTemplate { get; set; }

        public bool IsClipboardEnabled { get; set; }

        [XmlArray("ClipboardTexts")]
        public string[] ClipboardTexts { get; set; }

        public bool IsEnableExternalEditing { get; set; }
        public string LastValidSupportToken { get; set; }
        public bool IsBackToBetriebsList { get; set; }
        public bool IsTaetigkeitTimeline { get; set; }
        public DeadLineUnit TaetigkeitHistorieValidityUnit { get; set; }

        public int TaetigkeitHistorieValidityValue { get; set; }

        #region per FB

        public bool IsTaetigkeitenHistorieFilterBetriebe { get; set; }

        /// <summary>
        /// Each XmlArrayItem maps a concrete subtype to its own element name, so XmlSerializer can
        /// write and read back the right derived class. A subtype not listed here cannot be
        /// serialized in this array.
        /// </summary>
        [XmlArray("FachbereichUserSettings")]
        [XmlArrayItem(ElementName = "LmFachbereichUserSettings", Type = typeof(LmFachbereichUserSettings))]
        [XmlArrayItem(ElementName = "TamFachbereichUserSettings", Type = typeof(TamFachbereichUserSettings))]
        [XmlArrayItem(ElementName = "FmFachbereichUserSettings", Type = typeof(FmFachbereichUserSettings))]
        public FachbereichUserSettings[] FachbereichUserSettings { get; set; }

        /// <summary>
        /// Returns the settings object for the area in FbGlobal.Current. For LM, FM and TAM it
        /// returns the first array entry of the matching subtype. If there is none, it creates one,
        /// appends it and stores the new array back, so the entry is persisted and returned again
        /// later. Example: array [Lm] with current area FM has no Fm entry, so the array becomes
        /// [Lm, Fm] and the new Fm entry is returned.
        /// </summary>
        public FachbereichUserSettings GetFachbereichUserSettings()
        {
            // A null array, such as from data without the element, is replaced by an empty one so
            // the lookups and ToList below need no null handling.
            if (FachbereichUserSettings == null)
            {
                FachbereichUserSettings = new FachbereichUserSettings[] { };
            }
            FachbereichUserSettings singleSettings;
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    // The is test also matches subclasses, and when several entries match only the
                    // first is used.
                    singleSettings = FachbereichUserSettings.FirstOrDefault(fbs => fbs is LmFachbereichUserSettings);
                    if (singleSettings != null)
                    {
                        return singleSettings;
                    }
                    singleSettings = new LmFachbereichUserSettings();
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    singleSettings = FachbereichUserSettings.FirstOrDefault(fbs => fbs is FmFachbereichUserSettings);
                    if (singleSettings != null)
                    {
                        return singleSettings;
                    }
                    singleSettings = new FmFachbereichUserSettings();
                    break;
                case FbGlobal.MobilFachbereich.TAM:
                    singleSettings = FachbereichUserSettings.FirstOrDefault(fbs => fbs is TamFachbereichUserSettings);
                    if (singleSettings != null)
                    {
                        return singleSettings;
                    }
                    singleSettings = new TamFachbereichUserSettings();
                    break;
                // Any other area gets the shared noFachbereichUserSettings instance, which is
                // never added to the array and so never written out.
                default:
                    return noFachbereichUserSettings;
            }
            // Arrays have a fixed length, so appending goes through a List and a new array
            // replaces the old one.
            List<FachbereichUserSettings> settings = FachbereichUserSettings.ToList();
            settings.Add(singleSettings);
            FachbereichUserSettings = settings.ToArray();
            return singleSettings;
        }

        /// <summary>
        /// XmlSerializer handles only public members, so this private instance is neither saved nor
        /// restored. Each UserSettings object gets its own, and changes to it last only as long as
        /// that object.
        /// </summary>
        readonly NoFachbereichUserSettings noFachbereichUserSettings = new NoFachbereichUserSettings();

        #endregion
        #region userchecklist

        /// <summary>
        /// Not set by the constructor, so it is null unless loaded or assigned.
        /// </summary>
        [XmlArray("UserChecklistConfigurations")]
        public UserChecklistConfig[] UserChecklistConfigurations { get; set; }

        public int PdfPrintMode { get; set; }

        public int PrintScale { get; set; }

        #endregion

    }

    /// <summary>
    /// One entry of UserChecklistConfigurations, identifying a checklist by ChecklistId and
    /// carrying the width limit described below.
    /// </summary>
    public class UserChecklistConfig
    {
        public string ChecklistId { get; set; }

        ///<summary>
        ///Maximale CellTitleWidth in mm
        ///</summary>
        public int TitleWidth { get; set; }
    }
}
