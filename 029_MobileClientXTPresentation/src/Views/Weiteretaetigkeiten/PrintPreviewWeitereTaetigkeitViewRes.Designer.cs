namespace MobileClientXT.Presentation.Views.Weiteretaetigkeiten {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PrintPreviewWeitereTaetigkeitViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PrintPreviewWeitereTaetigkeitViewRes() {
        }

        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.Weiteretaetigkeiten.PrintPreviewWeitereTaetigkeitViewRes", typeof(PrintPreviewWeitereTaetigkeitViewRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Angaben bestätigen ähnelt.
        /// </summary>
        public static string BAngabenBestaetigen {
            get {
                return ResourceManager.GetString("BAngabenBestaetigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterer Rand ähnelt.
        /// </summary>
        public static string BottomMargin {
            get {
                return ResourceManager.GetString("BottomMargin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Linker Rand ähnelt.
        /// </summary>
        public static string LeftMargin {
            get {
                return ResourceManager.GetString("LeftMargin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Berichtsangaben anzeigen ähnelt.
        /// </summary>
        public static string OpenBerichtsAngaben_Title {
            get {
                return ResourceManager.GetString("OpenBerichtsAngaben_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeigt Berichtsquelle, Unterschriftsbereich und Berichtsoptionen an. ähnelt.
        /// </summary>
        public static string OpenBerichtsAngaben_Tooltip {
            get {
                return ResourceManager.GetString("OpenBerichtsAngaben_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bericht ähnelt.
        /// </summary>
        public static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wählt den Berichtstyp / die Berichtsvorlagenliste. ähnelt.
        /// </summary>
        public static string Report_Tooltip {
            get {
                return ResourceManager.GetString("Report_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bericht anzeigen ähnelt.
        /// </summary>
        public static string ReportAnzeigen {
            get {
                return ResourceManager.GetString("ReportAnzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Bericht wird aktualisiert und angezeigt ähnelt.
        /// </summary>
        public static string ReportAnzeigen_Tooltip {
            get {
                return ResourceManager.GetString("ReportAnzeigen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bericht auswählen ähnelt.
        /// </summary>
        public static string ReportAuswahlen {
            get {
                return ResourceManager.GetString("ReportAuswahlen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wählt den Berichtstyp / die Berichtsvorlagenliste. ähnelt.
        /// </summary>
        public static string ReportAuswahlen_Tooltip {
            get {
                return ResourceManager.GetString("ReportAuswahlen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Berichts-Fußzeile ähnelt.
        /// </summary>
        public static string ReportFooter {
            get {
                return ResourceManager.GetString("ReportFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Berichts-Kopfzeile ähnelt.
        /// </summary>
        public static string ReportHeader {
            get {
                return ResourceManager.GetString("ReportHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seitenränder ähnelt.
        /// </summary>
        public static string ReportMargins {
            get {
                return ResourceManager.GetString("ReportMargins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rechter Rand ähnelt.
        /// </summary>
        public static string RightMargin {
            get {
                return ResourceManager.GetString("RightMargin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entfernt ähnelt.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschriften haben eine eigene Druckanforderung, sie werden nicht automatisch im Bericht angezeigt. ähnelt.
        /// </summary>
        public static string SignLineInfo {
            get {
                return ResourceManager.GetString("SignLineInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Oberer Rand ähnelt.
        /// </summary>
        public static string TopMargin {
            get {
                return ResourceManager.GetString("TopMargin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschreiben ähnelt.
        /// </summary>
        public static string Unterschreiben {
            get {
                return ResourceManager.GetString("Unterschreiben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschrift ähnelt.
        /// </summary>
        public static string Unterschrift {
            get {
                return ResourceManager.GetString("Unterschrift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschriften an ähnelt.
        /// </summary>
        public static string Unterschrift_Tooltip {
            get {
                return ResourceManager.GetString("Unterschrift_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschriften ähnelt.
        /// </summary>
        public static string Unterschriften {
            get {
                return ResourceManager.GetString("Unterschriften", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschau ähnelt.
        /// </summary>
        public static string Vorschau {
            get {
                return ResourceManager.GetString("Vorschau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Berichterstellung kann einen Moment dauern ähnelt.
        /// </summary>
        public static string WaitTooltip {
            get {
                return ResourceManager.GetString("WaitTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterlagen ähnelt.
        /// </summary>
        public static string WTBericht {
            get {
                return ResourceManager.GetString("WTBericht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschriften zurücksetzen ähnelt.
        /// </summary>
        public static string Zuruecksetzen_Title {
            get {
                return ResourceManager.GetString("Zuruecksetzen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Unterschriften zurücksetzen ähnelt.
        /// </summary>
        public static string Zuruecksetzen_Tooltip {
            get {
                return ResourceManager.GetString("Zuruecksetzen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zusatz ähnelt.
        /// </summary>
        public static string Zusatz {
            get {
                return ResourceManager.GetString("Zusatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschrift ist gültig ähnelt.
        /// </summary>
        public static string ZusatzIsOhneUnterschriftGueltig {
            get {
                return ResourceManager.GetString("ZusatzIsOhneUnterschriftGueltig", resourceCulture);
            }
        }
    }
}
