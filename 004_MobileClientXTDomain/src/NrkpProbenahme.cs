using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// NRKP Probenahme
    /// </summary>
    public class NrkpProbenahme
        : ProbenahmeBase
    {

        #region Construction
        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public NrkpProbenahme()
        {
            // Both lists start empty; MemberwiseClone in Clone copies the references, so a clone
            // shares these lists with its source.
            Materialien = new List<NrkpMaterial>();
            Stoffgruppen = new List<StoffgruppeCatalogEntry>();
        }
        #endregion

        #region public methods

        /// <summary>
        /// Klon zur Erstellung einer Zweitprobe
        /// </summary>
        /// <returns></returns>
        public NrkpProbenahme Clone()
        {
            // Shallow copy: Materialien, Stoffgruppen and every catalog or object reference are
            // shared between the original and the second sample, so changing a list in one changes
            // it in the other.
            return (NrkpProbenahme)MemberwiseClone();
        }

        /// <summary>
        /// Probenplanposition "entpacken'
        /// </summary>
        /// <returns></returns>
        public NrkpProbenplanPosition GetProbenplanPosition()
        {
            // Returns null when ProbenplanPosition is null or of another position type.
            return ProbenplanPosition as NrkpProbenplanPosition;
        }

        /// <summary>
        /// Gegenzweitprobe-Art
        /// </summary>
        public GzpCatalogEntry GegenZweitprobeArt { get; set; }

        /// <summary>
        /// Tierart
        /// </summary>
        public NrkpTierartCatalogEntry Tierart { get; set; }

        /// <summary>
        /// Material
        /// </summary>
        public IList<NrkpMaterial> Materialien { get; set; }

        /// <summary>
        /// Probenahme-Ort
        /// </summary>
        public ProbenahmeOrtCatalogEntry ProbenahmeOrt { get; set; }

        /// <summary>
        /// Tierhalter
        /// </summary>
        public BezugsQuelle Tierhalter { get; set; }

        /// <summary>
        /// Tierhalter-Balvi-Nummer
        /// </summary>
        public string TierhalterBalviNummer { get; set; }

        /// <summary>
        /// Externe-Proben-Kennung
        /// </summary>
        public string ExterneProbenKennung { get; set; }

        /// <summary>
        /// Externe-Proben-Kennungsart
        /// </summary>
        public ExterneProbenkennungsArtenCatalogEntry ExterneProbenkennungsArt { get; set; }

        /// <summary>
        /// Geschlecht
        /// </summary>
        public GeschlechtCatalogEntry Geschlecht { get; set; }

        /// <summary>
        /// Ist vermutlich trächtug?
        /// </summary>
        public bool? IsTraechtig { get; set; }

        /// <summary>
        /// Haltungsform des Wildes
        /// </summary>
        public HaltungsformWildCatalogEntry HaltungsformWild { get; set; }

        /// <summary>
        /// Haltungsform des Gefluegels
        /// </summary>
        public HaltungsformGefluegelCatalogEntry HaltungsformGefluegel { get; set; }

        /// <summary>
        /// Alter des Tieres
        /// </summary>
        public int? Alter { get; set; }

        /// <summary>
        /// Entnahmeplatz der Probe
        /// </summary>
        public EntnahmeplatzCatalogEntry Entnahmeplatz { get; set; }

        /// <summary>
        /// Temperatur im Kuehlraum bei Oberflaechenprobe
        /// </summary>
        public double? Kuehltemperatur { get; set; }

        /// <summary>
        /// Kerntemperatur
        /// </summary>
        public double? Kerntemperatur { get; set; }

        /// <summary>
        /// Verarbeitung
        /// </summary>
        public VerarbeitungenCatalogEntry Verarbeitung { get; set; }

        /// <summary>
        /// Verpackung
        /// </summary>
        public VerpackungenCatalogEntry Verpackung { get; set; }

        /// <summary>
        /// Wann wurde die Ware geliefert
        /// </summary>
        public string LieferDatum { get; set; }

        /// <summary>
        /// Rechnungsdatum, zu dem die Ware eingekauft wurde
        /// </summary>
        public string RechnungsDatum { get; set; }

        /// <summary>
        /// Herstellungsdatum der Ware
        /// </summary>
        public string HerstellungsDatum { get; set; }

        /// <summary>
        /// Herkunfsland der Ware
        /// </summary>
        public LaenderCatalogEntry Herkunfsland { get; set; }

        /// <summary>
        /// Herkunftsgemeinde
        /// </summary>
        public PostleitzahlenCatalogEntry Herkunftsgemeinde { get; set; }

        /// <summary>
        ///  sonst. Herkunft- Angaben:
        /// </summary>
        public HerkunftAngabenCatalogEntry ZusatzHerkunft { get; set; }

        /// <summary>
        ///  sonst. Angaben Matrixcode
        /// </summary>
        public ZusatzMatrixCodeAngabenCatalogEntry ZusatzAngabeMatrixCode { get; set; }

        /// <summary>
        /// Bevorzuge Stoffgruppen
        /// </summary>
        public IList<StoffgruppeCatalogEntry> Stoffgruppen { get; set; }


        /// <summary>
        /// abbildung mit array/string
        /// </summary>
        /// <returns></returns>
        public List<NrkpPSchwerpunkteCatalogEntry> GetSchwerpunkte()
        {
            // Throws InvalidCastException if Schwerpunkte holds an entry that is not an
            // NrkpPSchwerpunkteCatalogEntry.
            return Schwerpunkte.Cast<NrkpPSchwerpunkteCatalogEntry>().ToList();
        }
        #endregion
        /// <summary>
        /// liefert EmailInformationen für Pdf-Betriebsberichte
        /// </summary>
        /// <param name="userSettings">aktuellen Anwender-Settings</param>
        /// <returns>Liste an Email-Settings: null wenn kein Versand angefordert
        /// </returns>
        public override List<EmailSettings> ProvideEmailSettings(UserSettings userSettings,
            AttachedDocument attachedDocument, bool sendDocument2AllRecipiens = false)
        {
            // The recipient is the business's e-mail address, or null when no Betrieb is assigned.
            EmailSettings emailSettings = new EmailSettings
                                              {
                                                  Address = Betrieb != null ? Betrieb.Email : null
                                              };

            
            LmFachbereichUserSettings lmSettings =
                userSettings.GetFachbereichUserSettings() as LmFachbereichUserSettings;

            // Without LM section settings the base implementation decides;
            // sendDocument2AllRecipiens is not forwarded, so the base call gets its default.
            if (lmSettings == null)
            {
                return base.ProvideEmailSettings(userSettings, attachedDocument);
            }

            emailSettings.IsCc = lmSettings.IsNrkpProbenahmeEmailCC;
            // Custom subject and body texts are used as given; otherwise the texts are resource
            // keys, so IsLocalizable marks them for translation.
            emailSettings.IsLocalizable = !lmSettings.IsNrkpProbenahmeEmail;
            emailSettings.SetFurtherRecipients(lmSettings.FurtherRecipientsNrkpProbenahme);

            // Both attachment flags may be set, so SetFurtherAttachmentInfo can be called twice
            // for the same Id, once without and once with a file-type filter.
            if(lmSettings.IsNrkpProbenahmeAttachImagesToEmails)
                emailSettings.SetFurtherAttachmentInfo(Id);

            if (lmSettings.IsNrkpProbenahmeAttachAllFilesToEmails)
                emailSettings.SetFurtherAttachmentInfo(Id, new[] {AttachedFileType.afGeneric});

            if (lmSettings.IsNrkpProbenahmeEmail)
            {
                emailSettings.Subject = lmSettings.EmailSubjectNrkpProbenahme;
                emailSettings.Body = lmSettings.EmailBodyNrkpProbenahme;
            }
            else
            {
                emailSettings.Subject = "SendMail_Subject_NrkpProbenahme";
                emailSettings.Body = "SendMail_Body_NrkpProbenahme";
            }

            // Settings are built in full but returned only when IsEmailVersand converts to true;
            // otherwise null means no mail is sent.
            return Convert.ToBoolean(IsEmailVersand) ? new List<EmailSettings>() { emailSettings } : null;
        }

        /// <summary>
        ///  Anzahl gewünschter Protokollkopien liefern
        /// </summary>
        /// <param name="userSettings"></param>
        /// <returns></returns>
        public override int GetCopyCount(UserSettings userSettings)
        {
            // The copy count comes only from the user settings; nothing on this sample overrides
            // it.
            return userSettings.CopyCountNrkpProbenahme;
        }
    }
}
