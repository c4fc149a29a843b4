namespace MobileClientXT.Applications.Loc {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ProcessServiceRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ProcessServiceRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.ProcessServiceRes", typeof(ProcessServiceRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string abgeschlosseneProbenahme {
            get {
                return ResourceManager.GetString("abgeschlosseneProbenahme", resourceCulture);
            }
        }
        
        public static string AddRiskassessment {
            get {
                return ResourceManager.GetString("AddRiskassessment", resourceCulture);
            }
        }
        
        public static string AttachedKontrollePaused {
            get {
                return ResourceManager.GetString("AttachedKontrollePaused", resourceCulture);
            }
        }
        
        public static string CheckBetriebsBesuch {
            get {
                return ResourceManager.GetString("CheckBetriebsBesuch", resourceCulture);
            }
        }
        
        public static string DiskSpaceHint {
            get {
                return ResourceManager.GetString("DiskSpaceHint", resourceCulture);
            }
        }
        
        public static string DiskSpaceLow {
            get {
                return ResourceManager.GetString("DiskSpaceLow", resourceCulture);
            }
        }
        
        public static string DM_Name {
            get {
                return ResourceManager.GetString("DM_Name", resourceCulture);
            }
        }
        
        public static string FM_Name {
            get {
                return ResourceManager.GetString("FM_Name", resourceCulture);
            }
        }
        
        public static string gesendeteProbenahme {
            get {
                return ResourceManager.GetString("gesendeteProbenahme", resourceCulture);
            }
        }
        
        public static string initialisierteProbenahme {
            get {
                return ResourceManager.GetString("initialisierteProbenahme", resourceCulture);
            }
        }
        
        public static string KeinFB {
            get {
                return ResourceManager.GetString("KeinFB", resourceCulture);
            }
        }
        
        public static string LicenseExpire {
            get {
                return ResourceManager.GetString("LicenseExpire", resourceCulture);
            }
        }
        
        public static string LM_Name {
            get {
                return ResourceManager.GetString("LM_Name", resourceCulture);
            }
        }
        
        public static string offeneProbenahme {
            get {
                return ResourceManager.GetString("offeneProbenahme", resourceCulture);
            }
        }
        
        public static string PluginsRequired {
            get {
                return ResourceManager.GetString("PluginsRequired", resourceCulture);
            }
        }
        
        public static string SyncRequired {
            get {
                return ResourceManager.GetString("SyncRequired", resourceCulture);
            }
        }
        
        public static string TaetigkeitUnvollstaendig {
            get {
                return ResourceManager.GetString("TaetigkeitUnvollstaendig", resourceCulture);
            }
        }
        
        public static string TAM_Name {
            get {
                return ResourceManager.GetString("TAM_Name", resourceCulture);
            }
        }
        
        public static string TransmissionInitiated {
            get {
                return ResourceManager.GetString("TransmissionInitiated", resourceCulture);
            }
        }
        
        public static string TransmissionPaused {
            get {
                return ResourceManager.GetString("TransmissionPaused", resourceCulture);
            }
        }
        
        public static string Version_Demo {
            get {
                return ResourceManager.GetString("Version_Demo", resourceCulture);
            }
        }
        
        public static string Version_Full {
            get {
                return ResourceManager.GetString("Version_Full", resourceCulture);
            }
        }
        
        public static string Version_LicenseExpired {
            get {
                return ResourceManager.GetString("Version_LicenseExpired", resourceCulture);
            }
        }
        
        public static string Version_LicenseVersion {
            get {
                return ResourceManager.GetString("Version_LicenseVersion", resourceCulture);
            }
        }
        
        public static string Version_NoLicense {
            get {
                return ResourceManager.GetString("Version_NoLicense", resourceCulture);
            }
        }
    }
}
