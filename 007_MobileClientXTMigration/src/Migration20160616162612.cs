/*
 * Moves the user's settings XML from a flat layout to per-section nodes. It loads user-config.xml
 * from the user settings directory, writes a backup copy, then copies the Account node and each
 * group of e-mail settings under LmFachbereichUserSettings, FmFachbereichUserSettings,
 * TamFachbereichUserSettings and DmFachbereichUserSettings below
 * /UserSettings/FachbereichUserSettings. Each old top-level node is removed after its value has
 * been copied, and the Probenahme values are also copied into extra Hyg and Nrkp entries in the Lm
 * section only. The changed document is saved over the original file once the read stream is
 * closed. Up swallows every exception from this work, and Down does nothing.
 */
using System.IO;
using System.Xml;
using FluentMigrator;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// FluentMigrator orders and records migrations by the number in this attribute, not by the
    /// class name, so 20160616162613 runs before the schema migration 20160620160531.
    /// </summary>
    [Migration(20160616162613)]
    public class Migration20160616162612 : FluentMigrator.Migration
    {
        /// <summary>
        /// Because every exception is swallowed below, Up returns normally whether or not the file
        /// was rewritten, so the runner records this version as applied and skips it on later runs.
        /// </summary>
        public override void Up()
        {
            // A missing settings file, a parse error or a failure in any helper ends the move at
            // that point. Since the final Save is the last step, an exception before it leaves
            // user-config.xml unchanged, though the backup may already exist.
            try {
                MigrateUserSettings();
            } catch {
            }
        }

        /// <summary>
        /// Order matters throughout: every value is read from its old /UserSettings location before
        /// the matching RemoveXmlNode call, because once a node is removed the later reads no
        /// longer find it and the new elements are not written.
        /// </summary>
        private void MigrateUserSettings() {
            // The file name is fixed; this one path is used for reading, for deriving the backup
            // name and for the final overwrite.
            var settingsPath = Path.Combine(CommonUtils.GetUserSettingsDirectory(true), @"user-config.xml");
            // Declared outside the using block so the document is still in scope for the final
            // Save after the stream is disposed.
            XmlDocument xmlDoc;
            // The file is opened read-only, and the stream is disposed at the end of this block,
            // before the Save that overwrites the same path. Moving that Save inside the block
            // would conflict with the read handle still open on the file.
            using (var stream = new FileStream(settingsPath, FileMode.Open, FileAccess.Read))
            {
                xmlDoc = CommonUtils.GetXmlDocument(stream);
                // The backup is written from the freshly parsed document before any change, to a
                // separate file named by appending a fixed suffix to the settings path. A backup
                // with that name from an earlier run is overwritten.
                xmlDoc.Save(settingsPath + "_20160520103859.bak");
                // Account node
                var accountNode = CommonUtils.GetXmlNode(xmlDoc, @"/UserSettings/Account");
                // The whole account block is skipped when there is no Account node or its
                // InnerText is empty, for example an empty <Account/>. In that case any Account
                // node stays in the file and no section nodes are created here, though the later
                // CreateXmlNode calls still name full paths under FachbereichUserSettings.
                if (accountNode != null && !string.IsNullOrEmpty(accountNode.InnerText)) {
                    // Lebensmittelsicherheit
                    var lmFb = CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings", null);
                    // CloneNode(true) makes a deep copy for each section. Appending accountNode
                    // itself would move it on each call, so only the last section would end up
                    // holding it. The original stays under /UserSettings until it is removed
                    // below.
                    lmFb.AppendChild(accountNode.CloneNode(true));
                    // Futtermittelsicherheit
                    var fmFb = CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings", null);
                    fmFb.AppendChild(accountNode.CloneNode(true));
                    // Tier- und Arzneimittelsicherheit
                    var tamFb = CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings", null);
                    tamFb.AppendChild(accountNode.CloneNode(true));
                    // Desinfektionsmittelsicherheit
                    var dmFb = CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings", null);
                    dmFb.AppendChild(accountNode.CloneNode(true));
                    // Remote domain
                    var rd = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/Account/RemoteDomain");
                    // RemoteDomain is read from the still-present Account node and copied to
                    // /UserSettings/SyncSettings only if it is non-empty. Unlike the e-mail
                    // settings below, which are copied whenever the text is non-null, an empty
                    // string is dropped here.
                    if (!string.IsNullOrEmpty(rd)) {
                        // CreateXmlNode receives the full path plus the text. With null text, as
                        // in the section calls above, the node it returns serves as the parent for
                        // AppendChild.
                        CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/SyncSettings/RemoteDomain", rd);
                    }
                    // Remote username
                    var ru = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/Account/RemoteUsername");
                    // Both reads must stay before the Account removal that follows, since that
                    // removal deletes the nodes these paths point at. The copies already appended
                    // under the sections are separate nodes and survive it.
                    if (!string.IsNullOrEmpty(ru)) {
                        CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/SyncSettings/RemoteUsername", ru);
                    }
                    // Delete old node
                    CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/Account");
                }

                // Kontrollmitteilungseinstellungen anpassen.
                var kontrollEmail = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsKontrolleEmail");
                // Each setting is copied when the helper returns any non-null text, including an
                // empty string, to the same element name in all four sections. For example,
                // IsKontrolleEmail with text true becomes four IsKontrolleEmail elements with text
                // true, one each under Lm, Fm, Tam and Dm.
                if (kontrollEmail != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsKontrolleEmail", kontrollEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsKontrolleEmail", kontrollEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsKontrolleEmail", kontrollEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsKontrolleEmail", kontrollEmail);
                }
                var kontrollEmailCC = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsKontrolleEmailCC");
                if (kontrollEmailCC != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsKontrolleEmailCC", kontrollEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsKontrolleEmailCC", kontrollEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsKontrolleEmailCC", kontrollEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsKontrolleEmailCC", kontrollEmailCC);
                }
                var kontrollSubject = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailSubjectKontrolle");
                if (kontrollSubject != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailSubjectKontrolle", kontrollSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailSubjectKontrolle", kontrollSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailSubjectKontrolle", kontrollSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailSubjectKontrolle", kontrollSubject);
                }
                var kontrollBody = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailBodyKontrolle");
                if (kontrollBody != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailBodyKontrolle", kontrollBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailBodyKontrolle", kontrollBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailBodyKontrolle", kontrollBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailBodyKontrolle", kontrollBody);
                }
                // The old top-level nodes are removed unconditionally, even when a value was
                // missing and nothing was copied, so no top-level copy of these four settings
                // remains.
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsKontrolleEmail");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsKontrolleEmailCC");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailSubjectKontrolle");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailBodyKontrolle");

                // Probenahmeeinstellungen anpassen.
                var probenahmeEmail = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsProbenahmeEmail");
                // The general Probenahme settings go to all four sections under their old names.
                // The same four source nodes are read again below for the Lm-only Hyg and Nrkp
                // variants.
                if (probenahmeEmail != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsProbenahmeEmail", probenahmeEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsProbenahmeEmail", probenahmeEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsProbenahmeEmail", probenahmeEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsProbenahmeEmail", probenahmeEmail);
                }
                var probenahmeEmailCC = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsProbenahmeEmailCC");
                if (probenahmeEmailCC != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsProbenahmeEmailCC", probenahmeEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsProbenahmeEmailCC", probenahmeEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsProbenahmeEmailCC", probenahmeEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsProbenahmeEmailCC", probenahmeEmailCC);
                }
                var probenahmeSubject = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailSubjectProbenahme");
                if (probenahmeSubject != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailSubjectProbenahme", probenahmeSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailSubjectProbenahme", probenahmeSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailSubjectProbenahme", probenahmeSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailSubjectProbenahme", probenahmeSubject);
                }
                var probenahmeBody = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailBodyProbenahme");
                if (probenahmeBody != null)   {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailBodyProbenahme", probenahmeBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailBodyProbenahme", probenahmeBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailBodyProbenahme", probenahmeBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailBodyProbenahme", probenahmeBody);
                }
                // These reads reuse the old Probenahme paths, not Hyg paths, so the Lm section's
                // Hyg settings start with the same values as its general Probenahme settings. For
                // example, IsProbenahmeEmail with text false yields IsProbenahmeEmail in all four
                // sections plus IsHygProbenahmeEmail and IsNrkpProbenahmeEmail in Lm only, which
                // is six elements with text false in total.
                var probenahmeHygEmail = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsProbenahmeEmail");
                if (probenahmeHygEmail != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsHygProbenahmeEmail", probenahmeHygEmail);
                }
                var probenahmHygeEmailCC = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsProbenahmeEmailCC");
                if (probenahmHygeEmailCC != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsHygProbenahmeEmailCC", probenahmHygeEmailCC);
                }
                var probenahmeHygSubject = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailSubjectProbenahme");
                if (probenahmeHygSubject != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailSubjectHygProbenahme", probenahmeHygSubject);
                }
                var probenahmeHygBody = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailBodyProbenahme");
                if (probenahmeHygBody != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailBodyHygProbenahme", probenahmeHygBody);
                }
                // This block follows the same pattern as the Hyg block but writes the Nrkp element
                // names. Only LmFachbereichUserSettings receives them; Fm, Tam and Dm get no Nrkp
                // entries.
                var probenahmeNrkpEmail = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsProbenahmeEmail");
                if (probenahmeNrkpEmail != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsNrkpProbenahmeEmail", probenahmeNrkpEmail);
                }
                var probenahmeNrkpEmailCC = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsProbenahmeEmailCC");
                if (probenahmeNrkpEmailCC != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsNrkpProbenahmeEmailCC", probenahmeNrkpEmailCC);
                }
                var probenahmeNrkpSubject = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailSubjectProbenahme");
                if (probenahmeNrkpSubject != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailSubjectNrkpProbenahme", probenahmeNrkpSubject);
                }
                var probenahmeNrkpBody = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailBodyProbenahme");
                if (probenahmeNrkpBody != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailBodyNrkpProbenahme", probenahmeNrkpBody);
                }

                // The removal comes after all three Probenahme groups (general, Hyg and Nrkp),
                // because each of them reads these four nodes. Moving it up would leave the Hyg
                // and Nrkp elements unwritten.
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsProbenahmeEmail");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsProbenahmeEmailCC");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailSubjectProbenahme");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailBodyProbenahme");

                // Herstellereinstellungen anpassen.
                var herstellerEmail = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsHerstellerEmail");
                // Hersteller, Risikobeurteilung and BetriebsBesuch follow the Kontroll pattern.
                // Each non-null value is copied to all four sections under the same element name,
                // and then the top-level node is deleted.
                if (herstellerEmail != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsHerstellerEmail", herstellerEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsHerstellerEmail", herstellerEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsHerstellerEmail", herstellerEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsHerstellerEmail", herstellerEmail);
                }
                var herstellerEmailCC = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsHerstellerEmailCC");
                if (herstellerEmailCC != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsHerstellerEmailCC", herstellerEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsHerstellerEmailCC", herstellerEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsHerstellerEmailCC", herstellerEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsHerstellerEmailCC", herstellerEmailCC);
                }
                var herstellerSubject = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailSubjectHersteller");
                if (herstellerSubject != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailSubjectHersteller", herstellerSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailSubjectHersteller", herstellerSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailSubjectHersteller", herstellerSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailSubjectHersteller", herstellerSubject);
                }
                var herstellerBody = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailBodyHersteller");
                if (herstellerBody != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailBodyHersteller", herstellerBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailBodyHersteller", herstellerBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailBodyHersteller", herstellerBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailBodyHersteller", herstellerBody);
                }
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsHerstellerEmail");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsHerstellerEmailCC");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailSubjectHersteller");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailBodyHersteller");

                // Risikobeurteilungeinstellungen anpassen.
                var risikobeurteilungEmail = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsRisikobeurteilungEmail");
                if (risikobeurteilungEmail != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsRisikobeurteilungEmail", risikobeurteilungEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsRisikobeurteilungEmail", risikobeurteilungEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsRisikobeurteilungEmail", risikobeurteilungEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsRisikobeurteilungEmail", risikobeurteilungEmail);
                }
                var risikobeurteilungEmailCC = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsRisikobeurteilungEmailCC");
                if (risikobeurteilungEmailCC != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsRisikobeurteilungEmailCC", risikobeurteilungEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsRisikobeurteilungEmailCC", risikobeurteilungEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsRisikobeurteilungEmailCC", risikobeurteilungEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsRisikobeurteilungEmailCC", risikobeurteilungEmailCC);
                }
                var risikobeurteilungSubject = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailSubjectRisikobeurteilung");
                if (risikobeurteilungSubject != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailSubjectRisikobeurteilung", risikobeurteilungSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailSubjectRisikobeurteilung", risikobeurteilungSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailSubjectRisikobeurteilung", risikobeurteilungSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailSubjectRisikobeurteilung", risikobeurteilungSubject);
                }
                var risikobeurteilungBody = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailBodyRisikobeurteilung");
                if (risikobeurteilungBody != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailBodyRisikobeurteilung", risikobeurteilungBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailBodyRisikobeurteilung", risikobeurteilungBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailBodyRisikobeurteilung", risikobeurteilungBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailBodyRisikobeurteilung", risikobeurteilungBody);
                }
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsRisikobeurteilungEmail");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsRisikobeurteilungEmailCC");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailSubjectRisikobeurteilung");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailBodyRisikobeurteilung");

                // Betriebsbesucheinstellungen anpassen.
                var betriebsbesuchEmail = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsBetriebsBesuchEmail");
                // The old and new element names both use the spelling BetriebsBesuch, with a
                // capital B in the middle, so the names carry over unchanged.
                if (betriebsbesuchEmail != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsBetriebsBesuchEmail", betriebsbesuchEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsBetriebsBesuchEmail", betriebsbesuchEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsBetriebsBesuchEmail", betriebsbesuchEmail);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsBetriebsBesuchEmail", betriebsbesuchEmail);
                }
                var betriebsbesuchEmailCC = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/IsBetriebsBesuchEmailCC");
                if (betriebsbesuchEmailCC != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsBetriebsBesuchEmailCC", betriebsbesuchEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/IsBetriebsBesuchEmailCC", betriebsbesuchEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/IsBetriebsBesuchEmailCC", betriebsbesuchEmailCC);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/IsBetriebsBesuchEmailCC", betriebsbesuchEmailCC);
                }
                var betriebsbesuchSubject = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailSubjectBetriebsBesuch");
                if (betriebsbesuchSubject != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailSubjectBetriebsBesuch", betriebsbesuchSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailSubjectBetriebsBesuch", betriebsbesuchSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailSubjectBetriebsBesuch", betriebsbesuchSubject);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailSubjectBetriebsBesuch", betriebsbesuchSubject);
                }
                var betriebsbesuchBody = CommonUtils.GetXmlNodeText(xmlDoc, "/UserSettings/EmailBodyBetriebsBesuch");
                if (betriebsbesuchBody != null) {
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/EmailBodyBetriebsBesuch", betriebsbesuchBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/FmFachbereichUserSettings/EmailBodyBetriebsBesuch", betriebsbesuchBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/TamFachbereichUserSettings/EmailBodyBetriebsBesuch", betriebsbesuchBody);
                    CommonUtils.CreateXmlNode(xmlDoc, @"/UserSettings/FachbereichUserSettings/DmFachbereichUserSettings/EmailBodyBetriebsBesuch", betriebsbesuchBody);
                }
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsBetriebsBesuchEmail");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/IsBetriebsBesuchEmailCC");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailSubjectBetriebsBesuch");
                CommonUtils.RemoveXmlNode(xmlDoc, "/UserSettings/EmailBodyBetriebsBesuch");
            }

            // The document is written back to the original path only after the read stream above
            // is closed. This is the single write of the migrated settings. It is skipped when any
            // earlier step throws, in which case the file keeps its old layout.
            xmlDoc.Save(settingsPath);
        }

        /// <summary>
        /// Down is empty, so a rollback of this version leaves user-config.xml in the new
        /// per-section layout; the backup file is the only copy of the old one.
        /// </summary>
        public override void Down()
        {
        }
    }
}
