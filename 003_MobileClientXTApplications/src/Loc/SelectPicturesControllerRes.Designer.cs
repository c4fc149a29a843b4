namespace MobileClientXT.Applications.Loc {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der Option /str erneut aus, oder erstellen Sie Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SelectPicturesControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SelectPicturesControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.SelectPicturesControllerRes", typeof(SelectPicturesControllerRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Das bearbeitete Verzeichnis ist nicht mehr verfügbar; das Verzeichnis wird zurückgesetzt. ähnelt.
        /// </summary>
        public static string AusgewaehltesVerzeichnisNichtVerfuegbar {
            get {
                return ResourceManager.GetString("AusgewaehltesVerzeichnisNichtVerfuegbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das bearbeitete Verzeichnis ist nicht mehr verfügbar ähnelt.
        /// </summary>
        public static string AusgewaehltesVerzeichnisNichtVerfuegbar_Title {
            get {
                return ResourceManager.GetString("AusgewaehltesVerzeichnisNichtVerfuegbar_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Bildauswahl beenden? Bereits ausgewählte Bilder gehen verloren. ähnelt.
        /// </summary>
        public static string BildauswahlAbbrechen {
            get {
                return ResourceManager.GetString("BildauswahlAbbrechen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bildauswahl beenden? ähnelt.
        /// </summary>
        public static string BildauswahlAbbrechen_Title {
            get {
                return ResourceManager.GetString("BildauswahlAbbrechen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Bild wird dauerhaft gelöscht! Möchten Sie fortfahren? ähnelt.
        /// </summary>
        public static string DeletePermanent {
            get {
                return ResourceManager.GetString("DeletePermanent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endgültig löschen? ähnelt.
        /// </summary>
        public static string DeletePermanent_Title {
            get {
                return ResourceManager.GetString("DeletePermanent_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0}: Bilder auswählen ähnelt.
        /// </summary>
        public static string HEADING_PICTURE_SELECT {
            get {
                return ResourceManager.GetString("HEADING_PICTURE_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0}: Bilder auswählen von {1} ähnelt.
        /// </summary>
        public static string HEADING_PICTURE_SELECT_OWNER {
            get {
                return ResourceManager.GetString("HEADING_PICTURE_SELECT_OWNER", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Verarbeitungsvorgang wird abgebrochen! ähnelt.
        /// </summary>
        public static string ProzessAbbrechen {
            get {
                return ResourceManager.GetString("ProzessAbbrechen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verarbeitung abbrechen ähnelt.
        /// </summary>
        public static string ProzessAbbrechen_Title {
            get {
                return ResourceManager.GetString("ProzessAbbrechen_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das ausgewählte Verzeichnis wird wieder verfügbar, nachdem Sie die Netzwerkverbindung wiederhergestellt haben. ähnelt.
        /// </summary>
        public static string VerzeichnisVerfuegbar {
            get {
                return ResourceManager.GetString("VerzeichnisVerfuegbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das ausgewählte Verzeichnis wird wieder verfügbar ähnelt.
        /// </summary>
        public static string VerzeichnisVerfuegbar_Title {
            get {
                return ResourceManager.GetString("VerzeichnisVerfuegbar_Title", resourceCulture);
            }
        }
    }
}
