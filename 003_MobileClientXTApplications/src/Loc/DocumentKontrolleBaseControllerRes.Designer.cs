namespace MobileClientXT.Applications.Loc {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder-Klasse
    // über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DocumentKontrolleBaseControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DocumentKontrolleBaseControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.DocumentKontrolleBaseControllerRes", typeof(DocumentKontrolleBaseControllerRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abschließende Angaben ähnelt.
        /// </summary>
        public static string AbschliessendeAngaben {
            get {
                return ResourceManager.GetString("AbschliessendeAngaben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Allgemeine Kontrolldaten ähnelt.
        /// </summary>
        public static string AllgemeineKontrolldaten {
            get {
                return ResourceManager.GetString("AllgemeineKontrolldaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kamera/Anhänge sind noch nicht vollständig.
        ///Sollen alle Kameraaufnahmen für diesen Verstoß und die Anhänge / Fotogalerie dennoch entfernt werden? ähnelt.
        /// </summary>
        public static string AttValidaiton {
            get {
                return ResourceManager.GetString("AttValidaiton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BACKUP ähnelt.
        /// </summary>
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entwurf sichern ähnelt.
        /// </summary>
        public static string BackupTitle {
            get {
                return ResourceManager.GetString("BackupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterlagen ähnelt.
        /// </summary>
        public static string BearbeitungAnlagen {
            get {
                return ResourceManager.GetString("BearbeitungAnlagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsangaben ähnelt.
        /// </summary>
        public static string Betrieb {
            get {
                return ResourceManager.GetString("Betrieb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Checkliste kontrolliert ähnelt.
        /// </summary>
        public static string Checked_Title {
            get {
                return ResourceManager.GetString("Checked_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Checkliste kontrolliert ähnelt.
        /// </summary>
        public static string Checked_Tooltip {
            get {
                return ResourceManager.GetString("Checked_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Checkliste kontrollieren ähnelt.
        /// </summary>
        public static string ChecklistenBearbeiten {
            get {
                return ResourceManager.GetString("ChecklistenBearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beim Übernehmen der Checklisten ist ein Fehler aufgetreten.  ähnelt.
        /// </summary>
        public static string ChecklistErrorInfoMsg {
            get {
                return ResourceManager.GetString("ChecklistErrorInfoMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrollbereich ähnelt.
        /// </summary>
        public static string ChecklistKontrollbereichName {
            get {
                return ResourceManager.GetString("ChecklistKontrollbereichName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht-Konformität möglich ähnelt.
        /// </summary>
        public static string Conductable {
            get {
                return ResourceManager.GetString("Conductable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kennzeichnungs-Checkliste optimieren ähnelt.
        /// </summary>
        public static string DocumentKennzeichnungsKontrolleViewModel {
            get {
                return ResourceManager.GetString("DocumentKennzeichnungsKontrolleViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Checkliste kontrollieren ähnelt.
        /// </summary>
        public static string DocumentKontrolleChecklistViewModel {
            get {
                return ResourceManager.GetString("DocumentKontrolleChecklistViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die neue Kontrolle erfassen ähnelt.
        /// </summary>
        public static string DocumentKontrolleDatenAViewModel {
            get {
                return ResourceManager.GetString("DocumentKontrolleDatenAViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anlagen ähnelt.
        /// </summary>
        public static string DocumentKontrolleDatenBViewModel {
            get {
                return ResourceManager.GetString("DocumentKontrolleDatenBViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Prozess-Checkliste optimieren ähnelt.
        /// </summary>
        public static string DocumentNonConductableInspection {
            get {
                return ResourceManager.GetString("DocumentNonConductableInspection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die neue Prozess-Checkliste erfassen ähnelt.
        /// </summary>
        public static string DocumentNonConductableKontrolleDatenAViewModel {
            get {
                return ResourceManager.GetString("DocumentNonConductableKontrolleDatenAViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim Eingabeformular ähnelt.
        /// </summary>
        public static string Error_FormFail {
            get {
                return ResourceManager.GetString("Error_FormFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speichern fehlgeschlagen ähnelt.
        /// </summary>
        public static string Error_FormFail_Caption {
            get {
                return ResourceManager.GetString("Error_FormFail_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Im Registerblatt Kontrollergebnis sind noch falsche Angaben vorhanden.
        ///Bitte korrigieren Sie diese Angaben zunächst. ähnelt.
        /// </summary>
        public static string FalscheAngabenAttachments {
            get {
                return ResourceManager.GetString("FalscheAngabenAttachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Oben aufgeführte Eingabefehler ähnelt.
        /// </summary>
        public static string FalscheAngabenPrintPreview {
            get {
                return ResourceManager.GetString("FalscheAngabenPrintPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auf der Registerkarte Kontrollinformationen sind noch falsche Angaben vorhanden.
        ///Bitte korrigieren Sie diese Angaben zunächst. ähnelt.
        /// </summary>
        public static string FalscheEingabenKennzKontrolle {
            get {
                return ResourceManager.GetString("FalscheEingabenKennzKontrolle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Festgestellt am ähnelt.
        /// </summary>
        public static string FestgestelltAm {
            get {
                return ResourceManager.GetString("FestgestelltAm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Bearbeitung dieses Vorgangs abschließen? ähnelt.
        /// </summary>
        public static string FinishHeading {
            get {
                return ResourceManager.GetString("FinishHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle finalisieren ähnelt.
        /// </summary>
        public static string FinishPage_Title {
            get {
                return ResourceManager.GetString("FinishPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Formularversion ähnelt.
        /// </summary>
        public static string FormularVersion {
            get {
                return ResourceManager.GetString("FormularVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frau ähnelt.
        /// </summary>
        public static string Frau {
            get {
                return ResourceManager.GetString("Frau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle ähnelt.
        /// </summary>
        public static string HEADER_KONTROLLE {
            get {
                return ResourceManager.GetString("HEADER_KONTROLLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle bearbeiten ähnelt.
        /// </summary>
        public static string HeadingEdit {
            get {
                return ResourceManager.GetString("HeadingEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle neu anlegen ähnelt.
        /// </summary>
        public static string HeadingNew {
            get {
                return ResourceManager.GetString("HeadingNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Herr ähnelt.
        /// </summary>
        public static string Herr {
            get {
                return ResourceManager.GetString("Herr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entwurf ähnelt.
        /// </summary>
        public static string IsSync {
            get {
                return ResourceManager.GetString("IsSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ja ähnelt.
        /// </summary>
        public static string Ja {
            get {
                return ResourceManager.GetString("Ja", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Endzeit wurde nicht erfasst. Hiermit wird der Kontrollzeitraum berechnet.
        ///Bitte erfassen Sie die Endzeit ein, um die Angaben zu korrigieren.
        ///Möchten Sie die Bearbeitung dieses Vorgangs auch ohne Endzeit abschließen? ähnelt.
        /// </summary>
        public static string KeineEndzeitText {
            get {
                return ResourceManager.GetString("KeineEndzeitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endzeit fehlt ähnelt.
        /// </summary>
        public static string KeineEndzeitTitel {
            get {
                return ResourceManager.GetString("KeineEndzeitTitel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte erfassen Sie die Kontrollbehörde ein, um die Angaben zu korrigieren. ähnelt.
        /// </summary>
        public static string KeineKontrollinstanzvorhanden {
            get {
                return ResourceManager.GetString("KeineKontrollinstanzvorhanden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine Kontrollinstanz angegeben ähnelt.
        /// </summary>
        public static string KeineKontrollinstanzvorhanden_Title {
            get {
                return ResourceManager.GetString("KeineKontrollinstanzvorhanden_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kennzeichnungs-Checkliste ähnelt.
        /// </summary>
        public static string KennzeichnungsKontrolle {
            get {
                return ResourceManager.GetString("KennzeichnungsKontrolle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kennzeichnungs-Checkliste optimieren ähnelt.
        /// </summary>
        public static string Kennzeichnungskontrollpunkte {
            get {
                return ResourceManager.GetString("Kennzeichnungskontrollpunkte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einfügen von markierter Einträge wurde nicht erfolgreich beendet ähnelt.
        /// </summary>
        public static string KennzeichnungsKPCopyPaste {
            get {
                return ResourceManager.GetString("KennzeichnungsKPCopyPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim Einfügen der Kennzeichnungskontrollpunkte ähnelt.
        /// </summary>
        public static string KennzeichnungsKPCopyPaste_Title {
            get {
                return ResourceManager.GetString("KennzeichnungsKPCopyPaste_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mit der Checkliste kontrolliert-Option  ähnelt.
        /// </summary>
        public static string KennzeichnungsKPEntfernen {
            get {
                return ResourceManager.GetString("KennzeichnungsKPEntfernen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kennzeichnungs-Checkliste wurde aktiviert ähnelt.
        /// </summary>
        public static string KennzeichnungsKPEntfernen_Title {
            get {
                return ResourceManager.GetString("KennzeichnungsKPEntfernen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrollart ähnelt.
        /// </summary>
        public static string Kontrollart {
            get {
                return ResourceManager.GetString("Kontrollart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte geben Sie zuvor die Kontrollart im Registerblatt Allgemeine Kontrolldaten an! ähnelt.
        /// </summary>
        public static string KontrollartNull {
            get {
                return ResourceManager.GetString("KontrollartNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Prozess-Checkliste optimieren ähnelt.
        /// </summary>
        public static string KontrollbereicheBearbeiten {
            get {
                return ResourceManager.GetString("KontrollbereicheBearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Schaltfläche Entfernen löscht das Häkchen am Kontrollbereich ähnelt.
        /// </summary>
        public static string KontrollbereicheKontrolliert {
            get {
                return ResourceManager.GetString("KontrollbereicheKontrolliert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;kontrolliert&quot;-Häkchen entfernen ähnelt.
        /// </summary>
        public static string KontrollbereicheKontrolliert_Title {
            get {
                return ResourceManager.GetString("KontrollbereicheKontrolliert_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Checkliste zum Kontrollbereich wurde aktiviert ähnelt.
        /// </summary>
        public static string KontrollbereichEntfernen {
            get {
                return ResourceManager.GetString("KontrollbereichEntfernen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konrolle durchführen ohne Checkliste ähnelt.
        /// </summary>
        public static string KontrollbereichEntfernen_Title {
            get {
                return ResourceManager.GetString("KontrollbereichEntfernen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Prozess-Checkliste ähnelt.
        /// </summary>
        public static string KontrollCheckliste {
            get {
                return ResourceManager.GetString("KontrollCheckliste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle ähnelt.
        /// </summary>
        public static string Kontrolle {
            get {
                return ResourceManager.GetString("Kontrolle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle durchführen ähnelt.
        /// </summary>
        public static string KontrolleHeading {
            get {
                return ResourceManager.GetString("KontrolleHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle durchführen ohne Checkliste ähnelt.
        /// </summary>
        public static string KontrolleHeadingNonConductable {
            get {
                return ResourceManager.GetString("KontrolleHeadingNonConductable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Krontrollinformationen ähnelt.
        /// </summary>
        public static string KontrolleInfoHeading {
            get {
                return ResourceManager.GetString("KontrolleInfoHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ist nur mit einem Verstoß eine Maßnahme gestattet!
        ///Es wurden noch keine Verstöße für diese Kontrolle erfasst. ähnelt.
        /// </summary>
        public static string KontrolleMassnahmeNurMitDirektVerstoss {
            get {
                return ResourceManager.GetString("KontrolleMassnahmeNurMitDirektVerstoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ist nur mit einem Verstoß eine Maßnahme gestattet! ähnelt.
        /// </summary>
        public static string KontrolleMassnahmeNurMitVerstoss {
            get {
                return ResourceManager.GetString("KontrolleMassnahmeNurMitVerstoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die können unterschiedliche Maßnahmen anzuwenden sein! ähnelt.
        /// </summary>
        public static string KontrolleMassnahmeWennVerstoss {
            get {
                return ResourceManager.GetString("KontrolleMassnahmeWennVerstoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ist bei max. einem Verstoß eine Maßnahme gestattet! ähnelt.
        /// </summary>
        public static string KontrolleMassnahmeZuSingleVerstoss {
            get {
                return ResourceManager.GetString("KontrolleMassnahmeZuSingleVerstoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ist bei max. einem Verstoß  nur eine Maßnahme gestattet! ähnelt.
        /// </summary>
        public static string KontrolleSingleMassnahmeZuVerstoessen {
            get {
                return ResourceManager.GetString("KontrolleSingleMassnahmeZuVerstoessen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle finalisieren ähnelt.
        /// </summary>
        public static string KontrolleSpeichern_Title {
            get {
                return ResourceManager.GetString("KontrolleSpeichern_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stellen Sie sicher, dass Sie die Angaben auf den Registerblättern sorgfältig kontrolliert haben.
        ///Erst danach sollten Sie die Bearbeitung dieser Kontrolle abschließen. ähnelt.
        /// </summary>
        public static string KontrolleSubHeading {
            get {
                return ResourceManager.GetString("KontrolleSubHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anlagen ähnelt.
        /// </summary>
        public static string Kontrollpunkte {
            get {
                return ResourceManager.GetString("Kontrollpunkte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrollzeit ähnelt.
        /// </summary>
        public static string Kontrollzeit {
            get {
                return ResourceManager.GetString("Kontrollzeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrollzeitraum ähnelt.
        /// </summary>
        public static string Kontrollzeitraum {
            get {
                return ResourceManager.GetString("Kontrollzeitraum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Bearbeitung dieses Vorgangs ist noch nicht abgeschlossen. Möchten Sie diesen Vorgang wirklich verlassen? ähnelt.
        /// </summary>
        public static string LeaveCurrentProcess {
            get {
                return ResourceManager.GetString("LeaveCurrentProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgang verlassen ähnelt.
        /// </summary>
        public static string LeaveCurrentProcess_Title {
            get {
                return ResourceManager.GetString("LeaveCurrentProcess_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wollen Sie diese Maßnahme wirklich entfernen? ähnelt.
        /// </summary>
        public static string MassnahmeEntfernen {
            get {
                return ResourceManager.GetString("MassnahmeEntfernen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maßnahme wirklich entfernen? ähnelt.
        /// </summary>
        public static string MassnahmeEntfernen_Title {
            get {
                return ResourceManager.GetString("MassnahmeEntfernen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maßnahmen ähnelt.
        /// </summary>
        public static string Massnahmen {
            get {
                return ResourceManager.GetString("Massnahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Maßnahmen bearbeiten? ähnelt.
        /// </summary>
        public static string MassnahmenBearbeiten {
            get {
                return ResourceManager.GetString("MassnahmenBearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nein ähnelt.
        /// </summary>
        public static string Nein {
            get {
                return ResourceManager.GetString("Nein", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neu ähnelt.
        /// </summary>
        public static string Neu {
            get {
                return ResourceManager.GetString("Neu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die muss immer manuell erfasst werden ähnelt.
        /// </summary>
        public static string NichtVorbelegbar {
            get {
                return ResourceManager.GetString("NichtVorbelegbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Checkliste enthält kein bzw. ähnelt.
        ///mindestens ein vorbelegbares Feld oder diese wird kontrolliert.  ähnelt.
        /// </summary>
        public static string NichtVorbelegbar_Title {
            get {
                return ResourceManager.GetString("NichtVorbelegbar_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben noch keine Checklistenfilterung vorgenommen. Möchten Sie wirklich mit der Übernahme der Fragen fortfahren? ähnelt.
        /// </summary>
        public static string NoFilterApplied {
            get {
                return ResourceManager.GetString("NoFilterApplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die nicht durch das Verarbeitungsunternehmen kontrolliert ähnelt.
        /// </summary>
        public static string NotChecked_Title {
            get {
                return ResourceManager.GetString("NotChecked_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die nicht durch das Verarbeitungsunternehmen kontrolliert ähnelt.
        /// </summary>
        public static string NotChecked_Tooltip {
            get {
                return ResourceManager.GetString("NotChecked_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschau ähnelt.
        /// </summary>
        public static string PrintPreviewKontrolleViewModel {
            get {
                return ResourceManager.GetString("PrintPreviewKontrolleViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Unterschrift wirklich entfernen? ähnelt.
        /// </summary>
        public static string SignatureRemove {
            get {
                return ResourceManager.GetString("SignatureRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschrift entfernen ähnelt.
        /// </summary>
        public static string SignatureRemove_Title {
            get {
                return ResourceManager.GetString("SignatureRemove_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für welche Unterschriftsebene  ähnelt.
        /// </summary>
        public static string SignLineInfo {
            get {
                return ResourceManager.GetString("SignLineInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Kontrollbereich ist als  ähnelt.
        ///Bussiness-must markiert. Ein Entfernen dieses Kontrollbereichs ist nur möglich, wenn vorher die Haken bei den einzelnen Fragen gesetzt wurden, um damit am Ende zu bestätigen, dass die Checkliste kontrolliert wurde. ähnelt.
        /// </summary>
        public static string SollPflicht_Title {
            get {
                return ResourceManager.GetString("SollPflicht_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Kontrollbereich ist als  ähnelt.
        ///Bussiness-must markiert. Ein Entfernen dieses Kontrollbereichs ist nur möglich, wenn vorher die Haken bei den einzelnen Fragen gesetzt wurden, um damit am Ende zu bestätigen, dass die Checkliste kontrolliert wurde. ähnelt.
        /// </summary>
        public static string SollPflicht_Tooltip {
            get {
                return ResourceManager.GetString("SollPflicht_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sortierfunktion zu: ähnelt.
        /// </summary>
        public static string SortVerstoss_Title {
            get {
                return ResourceManager.GetString("SortVerstoss_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Sortierfunktion ist zur Zeit nur in der Gruppierung &quot;Nach Kontrollbereichen&quot; möglich! ähnelt.
        /// </summary>
        public static string SortVerstossInGroup {
            get {
                return ResourceManager.GetString("SortVerstossInGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeitung beenden ähnelt.
        /// </summary>
        public static string StoreHeading {
            get {
                return ResourceManager.GetString("StoreHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Bearbeitung dieser Tätigkeit abschließen? ähnelt.
        /// </summary>
        public static string StoreQuestion {
            get {
                return ResourceManager.GetString("StoreQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Termine ähnelt.
        /// </summary>
        public static string TermineErledigen {
            get {
                return ResourceManager.GetString("TermineErledigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ergebnis ähnelt.
        /// </summary>
        public static string Unterschreiben {
            get {
                return ResourceManager.GetString("Unterschreiben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschrift wirklich entfernen ähnelt.
        /// </summary>
        public static string UnterschriftEntfernen {
            get {
                return ResourceManager.GetString("UnterschriftEntfernen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verstöße ähnelt.
        /// </summary>
        public static string Verstoesse_Title {
            get {
                return ResourceManager.GetString("Verstoesse_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verstöße ähnelt.
        /// </summary>
        public static string Verstoesse_Tooltip {
            get {
                return ResourceManager.GetString("Verstoesse_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Eingaben wirklich vorbelegen ähnelt.
        /// </summary>
        public static string VerstoseVorbelegen {
            get {
                return ResourceManager.GetString("VerstoseVorbelegen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorbelgung von Verstößen ähnelt.
        /// </summary>
        public static string VerstoseVorbelegen_Title {
            get {
                return ResourceManager.GetString("VerstoseVorbelegen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorbelgung ähnelt.
        /// </summary>
        public static string Vorbelegung {
            get {
                return ResourceManager.GetString("Vorbelegung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorbelgung ähnelt.
        /// </summary>
        public static string Vorbelegung_Title {
            get {
                return ResourceManager.GetString("Vorbelegung_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einfügen von markierter Einträge wurde nicht erfolgreich beendet ähnelt.
        /// </summary>
        public static string VorlagekontrollpunkteKopieren {
            get {
                return ResourceManager.GetString("VorlagekontrollpunkteKopieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim Einfügen der Kennzeichnungen ähnelt.
        /// </summary>
        public static string VorlagekontrollpunkteKopieren_Title {
            get {
                return ResourceManager.GetString("VorlagekontrollpunkteKopieren_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrollbericht anzeigen ähnelt.
        /// </summary>
        public static string VorschauKontrollbericht {
            get {
                return ResourceManager.GetString("VorschauKontrollbericht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitbereich ähnelt.
        /// </summary>
        public static string Zeitbereich {
            get {
                return ResourceManager.GetString("Zeitbereich", resourceCulture);
            }
        }
    }
}
