namespace MobileClientXT.Presentation.Views.Betriebsbesuch {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse, um lokalisierte Zeichenfolgen usw. zu suchen.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die .ResX-Datei und führen Sie ResGen
    // erneut aus (mit der Option /str), oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ProcessStepShowBuisnessDetailViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProcessStepShowBuisnessDetailViewRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.Betriebsbesuch.ProcessStepShowBuisnessDe" +
                            "tailViewRes", typeof(ProcessStepShowBuisnessDetailViewRes).Assembly);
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
        
        public static string Abbrechen {
            get {
                return ResourceManager.GetString("Abbrechen", resourceCulture);
            }
        }            

        public static string Abbrechen_Tooltip {
            get {
                return ResourceManager.GetString("Abbrechen_Tooltip", resourceCulture);
            }
        }
        
        public static string BetriebsdatenAndern {
            get {
                return ResourceManager.GetString("BetriebsdatenAndern", resourceCulture);
            }
        }
        
        public static string BetriebsdatenAndern_Tooltip {
            get {
                return ResourceManager.GetString("BetriebsdatenAndern_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnHygProbeProbenplan {
            get {
                return ResourceManager.GetString("BtnHygProbeProbenplan", resourceCulture);
            }
        }
        
        public static string BtnHygProbeProbenplan_Tooltip {
            get {
                return ResourceManager.GetString("BtnHygProbeProbenplan_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnNeueHygieneProbe {
            get {
                return ResourceManager.GetString("BtnNeueHygieneProbe", resourceCulture);
            }
        }
        
        public static string BtnNeueHygieneProbe_Tooltip {
            get {
                return ResourceManager.GetString("BtnNeueHygieneProbe_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnNeueKontrolle {
            get {
                return ResourceManager.GetString("BtnNeueKontrolle", resourceCulture);
            }
        }
        
        public static string BtnNeueKontrolle_Tooltip {
            get {
                return ResourceManager.GetString("BtnNeueKontrolle_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnNeueNrkpProbe {
            get {
                return ResourceManager.GetString("BtnNeueNrkpProbe", resourceCulture);
            }
        }
        
        public static string BtnNeueNrkpProbe_Tooltip {
            get {
                return ResourceManager.GetString("BtnNeueNrkpProbe_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnNeueProbe {
            get {
                return ResourceManager.GetString("BtnNeueProbe", resourceCulture);
            }
        }
        
        public static string BtnNeueProbe_Tooltip {
            get {
                return ResourceManager.GetString("BtnNeueProbe_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnNeueRisikobeurteilung {
            get {
                return ResourceManager.GetString("BtnNeueRisikobeurteilung", resourceCulture);
            }
        }
        
        public static string BtnNeueRisikobeurteilung_Tooltip {
            get {
                return ResourceManager.GetString("BtnNeueRisikobeurteilung_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnNonConductableKontrolle {
            get {
                return ResourceManager.GetString("BtnNonConductableKontrolle", resourceCulture);
            }
        }
        
        public static string BtnNonConductableKontrolle_Tooltip {
            get {
                return ResourceManager.GetString("BtnNonConductableKontrolle_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnNrkpProbeProbenplan {
            get {
                return ResourceManager.GetString("BtnNrkpProbeProbenplan", resourceCulture);
            }
        }
        
        public static string BtnNrkpProbeProbenplan_Tooltip {
            get {
                return ResourceManager.GetString("BtnNrkpProbeProbenplan_Tooltip", resourceCulture);
            }
        }
        
        public static string BtnProbeProbenplan {
            get {
                return ResourceManager.GetString("BtnProbeProbenplan", resourceCulture);
            }
        }
        
        public static string BtnProbeProbenplan_Tooltip {
            get {
                return ResourceManager.GetString("BtnProbeProbenplan_Tooltip", resourceCulture);
            }
        }
        
        public static string EingabenNachricht {
            get {
                return ResourceManager.GetString("EingabenNachricht", resourceCulture);
            }
        }
        
        public static string EingabenUnfertig {
            get {
                return ResourceManager.GetString("EingabenUnfertig", resourceCulture);
            }
        }
        
        public static string HygProbeProbenplan {
            get {
                return ResourceManager.GetString("HygProbeProbenplan", resourceCulture);
            }
        }
        
        public static string KontrollOption {
            get {
                return ResourceManager.GetString("KontrollOption", resourceCulture);
            }
        }
        
        public static string KontrollOption_Tooltip {
            get {
                return ResourceManager.GetString("KontrollOption_Tooltip", resourceCulture);
            }
        }
        
        public static string NeueHygieneProbe {
            get {
                return ResourceManager.GetString("NeueHygieneProbe", resourceCulture);
            }
        }
        
        public static string NeueKontrolle {
            get {
                return ResourceManager.GetString("NeueKontrolle", resourceCulture);
            }
        }
        
        public static string NeueNrkpProbe {
            get {
                return ResourceManager.GetString("NeueNrkpProbe", resourceCulture);
            }
        }
        
        public static string NeueProbe {
            get {
                return ResourceManager.GetString("NeueProbe", resourceCulture);
            }
        }
        
        public static string NeueRisikobeurteilung {
            get {
                return ResourceManager.GetString("NeueRisikobeurteilung", resourceCulture);
            }
        }
        
        public static string NonConductableKontrolle {
            get {
                return ResourceManager.GetString("NonConductableKontrolle", resourceCulture);
            }
        }
        
        public static string NrkpProbeProbenplan {
            get {
                return ResourceManager.GetString("NrkpProbeProbenplan", resourceCulture);
            }
        }
        
        public static string ProbenplanOption {
            get {
                return ResourceManager.GetString("ProbenplanOption", resourceCulture);
            }
        }
        
        public static string ProbenplanOption_Tooltip {
            get {
                return ResourceManager.GetString("ProbenplanOption_Tooltip", resourceCulture);
            }
        }
        
        public static string ProbeProbenplan {
            get {
                return ResourceManager.GetString("ProbeProbenplan", resourceCulture);
            }
        }
        
        public static string WtNeu {
            get {
                return ResourceManager.GetString("WtNeu", resourceCulture);
            }
        }
        
        public static string WtNeu_tooltip {
            get {
                return ResourceManager.GetString("WtNeu_tooltip", resourceCulture);
            }
        }
        
        public static string WtNeu_tooltip_heading {
            get {
                return ResourceManager.GetString("WtNeu_tooltip_heading", resourceCulture);
            }
        }
        
        public static string Zuruck {
            get {
                return ResourceManager.GetString("Zuruck", resourceCulture);
            }
        }
        
        public static string Zuruck_Tooltip {
            get {
                return ResourceManager.GetString("Zuruck_Tooltip", resourceCulture);
            }
        }
    }
}
