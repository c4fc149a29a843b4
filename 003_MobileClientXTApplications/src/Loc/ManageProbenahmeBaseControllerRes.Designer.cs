namespace MobileClientXT.Applications.Loc {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse, um lokalisierte Zeichenfolgen usw. nachzuschlagen.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // erneut aus, mit der /str-Option, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ManageProbenahmeBaseControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManageProbenahmeBaseControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.ManageProbenahmeBaseControllerRes", typeof(ManageProbenahmeBaseControllerRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Zum Bearbeiten tippen. ähnelt.
        /// </summary>
        public static string BearbeitungsModus {
            get {
                return ResourceManager.GetString("BearbeitungsModus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Änderungen im  Bearbeitungsmodus werden verworfen. Wollen Sie wirklich beenden? ähnelt.
        /// </summary>
        public static string BearbeitungsModusErzwingen {
            get {
                return ResourceManager.GetString("BearbeitungsModusErzwingen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wollen Sie ändern abbrechen? Alle ungespeicherten Eingaben gehen verloren! ähnelt.
        /// </summary>
        public static string BildauswahlAbbrechen {
            get {
                return ResourceManager.GetString("BildauswahlAbbrechen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Änderungen abbrechen ähnelt.
        /// </summary>
        public static string BildauswahlAbbrechen_Title {
            get {
                return ResourceManager.GetString("BildauswahlAbbrechen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wollen Sie den Bearbeitungsmodus beenden? Alle ungespeicherten Änderungen gehen verloren! ähnelt.
        /// </summary>
        public static string FormularbearbeitungAbbrechen {
            get {
                return ResourceManager.GetString("FormularbearbeitungAbbrechen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeitung beenden ähnelt.
        /// </summary>
        public static string FormularbearbeitungAbbrechen_Title {
            get {
                return ResourceManager.GetString("FormularbearbeitungAbbrechen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopieren und Bearbeiten der LM-Proben ähnelt.
        /// </summary>
        public static string HEADING_COPY_AND_EDIT_LM_PROBENAHME {
            get {
                return ResourceManager.GetString("HEADING_COPY_AND_EDIT_LM_PROBENAHME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausstehend ähnelt.
        /// </summary>
        public static string HEADING_OPEN_LIST {
            get {
                return ResourceManager.GetString("HEADING_OPEN_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erfolgreich übermittelt ähnelt.
        /// </summary>
        public static string HEADING_TRANSMITTED_LIST {
            get {
                return ResourceManager.GetString("HEADING_TRANSMITTED_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ZURÜCK ähnelt.
        /// </summary>
        public static string NAV_BACK {
            get {
                return ResourceManager.GetString("NAV_BACK", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Probenahme: ähnelt.
        /// </summary>
        public static string ProbenahmeEntfernen {
            get {
                return ResourceManager.GetString("ProbenahmeEntfernen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenahme entfernen ähnelt.
        /// </summary>
        public static string ProbenahmeEntfernen_Title {
            get {
                return ResourceManager.GetString("ProbenahmeEntfernen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die wirklich aus der Liste entfernen? ähnelt.
        /// </summary>
        public static string ProbenahmeEntfernenAddOn {
            get {
                return ResourceManager.GetString("ProbenahmeEntfernenAddOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenahme bearbeiten: ähnelt.
        /// </summary>
        public static string ProbenahmeHeading {
            get {
                return ResourceManager.GetString("ProbenahmeHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenahme ähnelt.
        /// </summary>
        public static string ProbenahmeInfoHeading {
            get {
                return ResourceManager.GetString("ProbenahmeInfoHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID, letzte Änderung am ähnelt.
        /// </summary>
        public static string ProbenahmeSubHeading {
            get {
                return ResourceManager.GetString("ProbenahmeSubHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wollen Sie den Vorgang abbrechen? Alle Änderungen gehen verloren. ähnelt.
        /// </summary>
        public static string ProzessAbbrechen {
            get {
                return ResourceManager.GetString("ProzessAbbrechen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbrechen? ähnelt.
        /// </summary>
        public static string ProzessAbbrechen_Title {
            get {
                return ResourceManager.GetString("ProzessAbbrechen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte beachten Sie, dass die Unterschrift nach Abschluss der Erfassung nicht mehr geändert werden kann. ähnelt.
        /// </summary>
        public static string Unterschriftswarnung {
            get {
                return ResourceManager.GetString("Unterschriftswarnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschriftswarnung ähnelt.
        /// </summary>
        public static string Unterschriftswarnung_Title {
            get {
                return ResourceManager.GetString("Unterschriftswarnung_Title", resourceCulture);
            }
        }
    }
}
