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
    public class BetriebControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BetriebControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.BetriebControllerRes", typeof(BetriebControllerRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die April ähnelt.
        /// </summary>
        public static string April {
            get {
                return ResourceManager.GetString("April", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die August ähnelt.
        /// </summary>
        public static string August {
            get {
                return ResourceManager.GetString("August", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgangsstoffe ähnelt.
        /// </summary>
        public static string AusgangsStoffe {
            get {
                return ResourceManager.GetString("AusgangsStoffe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsabteilung ähnelt.
        /// </summary>
        public static string Betriebsabteilung {
            get {
                return ResourceManager.GetString("Betriebsabteilung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsangaben Speichern ähnelt.
        /// </summary>
        public static string BetriebsangabenSpeichern {
            get {
                return ResourceManager.GetString("BetriebsangabenSpeichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sind die Angaben vollständig? Soll dieser Eintrag gespeichert werden? ähnelt.
        /// </summary>
        public static string BetriebsangabenSpeichern_Title {
            get {
                return ResourceManager.GetString("BetriebsangabenSpeichern_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sortierung nach Zeichen/Buchstabe oder Start mit Inhalt wird verwendet, im Betrieb zu suchen. ähnelt.
        /// </summary>
        public static string BetriebsFilterInfo {
            get {
                return ResourceManager.GetString("BetriebsFilterInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebspersonal ähnelt.
        /// </summary>
        public static string Betriebspersonal {
            get {
                return ResourceManager.GetString("Betriebspersonal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebssortiment ähnelt.
        /// </summary>
        public static string BetriebsSortiment {
            get {
                return ResourceManager.GetString("BetriebsSortiment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abteilung &quot;{0}&quot; mit Position &quot;{1}&quot; entfernen? ähnelt.
        /// </summary>
        public static string DeleteAbteilung {
            get {
                return ResourceManager.GetString("DeleteAbteilung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bereich entfernen? ähnelt.
        /// </summary>
        public static string DeleteAbteilung_Title {
            get {
                return ResourceManager.GetString("DeleteAbteilung_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgangsstoff &quot;{0}&quot; wirklich entfernen? ähnelt.
        /// </summary>
        public static string DeleteAusgangsStoffPosition {
            get {
                return ResourceManager.GetString("DeleteAusgangsStoffPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgangsstoff entfernen? ähnelt.
        /// </summary>
        public static string DeleteAusgangsStoffPosition_Title {
            get {
                return ResourceManager.GetString("DeleteAusgangsStoffPosition_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mitarbeiter &quot;{0}, {1}&quot; mit Position &quot;{2}&quot; wirklich entfernen? ähnelt.
        /// </summary>
        public static string DeletePersonal {
            get {
                return ResourceManager.GetString("DeletePersonal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mitarbeiter entfernen? ähnelt.
        /// </summary>
        public static string DeletePersonal_Title {
            get {
                return ResourceManager.GetString("DeletePersonal_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sortimentsposition &quot;{0}&quot; wirklich entfernen? ähnelt.
        /// </summary>
        public static string DeleteSortimentsPosition {
            get {
                return ResourceManager.GetString("DeleteSortimentsPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sortimentsposition entfernen? ähnelt.
        /// </summary>
        public static string DeleteSortimentsPosition_Title {
            get {
                return ResourceManager.GetString("DeleteSortimentsPosition_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dezember ähnelt.
        /// </summary>
        public static string Dezember {
            get {
                return ResourceManager.GetString("Dezember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Februar ähnelt.
        /// </summary>
        public static string Februar {
            get {
                return ResourceManager.GetString("Februar", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrieb bearbeiten ähnelt.
        /// </summary>
        public static string HEADING_EDIT_BETRIEB {
            get {
                return ResourceManager.GetString("HEADING_EDIT_BETRIEB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrieb auswählen ähnelt.
        /// </summary>
        public static string HEADING_SELECT_BETRIEB {
            get {
                return ResourceManager.GetString("HEADING_SELECT_BETRIEB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrieb in der Karte auswählen ähnelt.
        /// </summary>
        public static string HEADING_SELECT_BETRIEB_MAP {
            get {
                return ResourceManager.GetString("HEADING_SELECT_BETRIEB_MAP", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die In Bearbeitung ähnelt.
        /// </summary>
        public static string InBearbeitung {
            get {
                return ResourceManager.GetString("InBearbeitung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Januar ähnelt.
        /// </summary>
        public static string Januar {
            get {
                return ResourceManager.GetString("Januar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Juli ähnelt.
        /// </summary>
        public static string Juli {
            get {
                return ResourceManager.GetString("Juli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Juni ähnelt.
        /// </summary>
        public static string Juni {
            get {
                return ResourceManager.GetString("Juni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist kein Betrieb zur Bearbeitung geöffnet. ähnelt.
        /// </summary>
        public static string KeinQueryString {
            get {
                return ResourceManager.GetString("KeinQueryString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maerz ähnelt.
        /// </summary>
        public static string Maerz {
            get {
                return ResourceManager.GetString("Maerz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mai ähnelt.
        /// </summary>
        public static string Mai {
            get {
                return ResourceManager.GetString("Mai", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nachname ähnelt.
        /// </summary>
        public static string Nachname {
            get {
                return ResourceManager.GetString("Nachname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die November ähnelt.
        /// </summary>
        public static string November {
            get {
                return ResourceManager.GetString("November", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Oktober ähnelt.
        /// </summary>
        public static string Oktober {
            get {
                return ResourceManager.GetString("Oktober", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Häkchen setzen an: ähnelt.
        /// </summary>
        public static string QueryStringInfo {
            get {
                return ResourceManager.GetString("QueryStringInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die September ähnelt.
        /// </summary>
        public static string September {
            get {
                return ResourceManager.GetString("September", resourceCulture);
            }
        }
    }
}
