#pragma warning disable 1591

namespace MobileClientXT.Presentation.Views.Weiteretaetigkeiten {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;

    /// <summary>
    /// DocumentWeitereTaetigkeitBaseViewRes.
    /// </summary>
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    internal class DocumentWeitereTaetigkeitBaseViewRes {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal DocumentWeitereTaetigkeitBaseViewRes() {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("MobileClientXT.Presentation.Views.Weiteretaetigkeiten.DocumentWeitereTaetigkeit" +
                            "BaseViewRes", typeof(DocumentWeitereTaetigkeitBaseViewRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Abbrechen {
            get {
                return ResourceManager.GetString("Abbrechen", resourceCulture);
            }
        }
        
        internal static string Abbrechen_Tooltip {
            get {
                return ResourceManager.GetString("Abbrechen_Tooltip", resourceCulture);
            }
        }
        
        internal static string Files {
            get {
                return ResourceManager.GetString("Files", resourceCulture);
            }
        }
        
        internal static string Files_Tooltip {
            get {
                return ResourceManager.GetString("Files_Tooltip", resourceCulture);
            }
        }
        
        internal static string Pictures {
            get {
                return ResourceManager.GetString("Pictures", resourceCulture);
            }
        }
        
        internal static string Pictures_Tooltip {
            get {
                return ResourceManager.GetString("Pictures_Tooltip", resourceCulture);
            }
        }
        
        internal static string SpeichernWeiter {
            get {
                return ResourceManager.GetString("SpeichernWeiter", resourceCulture);
            }
        }
        
        internal static string WTAngaben {
            get {
                return ResourceManager.GetString("WTAngaben", resourceCulture);
            }
        }
        
        internal static string WTAngaben_Tooltip {
            get {
                return ResourceManager.GetString("WTAngaben_Tooltip", resourceCulture);
            }
        }
        
        internal static string WTBericht {
            get {
                return ResourceManager.GetString("WTBericht", resourceCulture);
            }
        }
        
        internal static string WTBericht_Tooltip {
            get {
                return ResourceManager.GetString("WTBericht_Tooltip", resourceCulture);
            }
        }
        
        internal static string Zuruck {
            get {
                return ResourceManager.GetString("Zuruck", resourceCulture);
            }
        }
        
        internal static string Zuruck_Tooltip {
            get {
                return ResourceManager.GetString("Zuruck_Tooltip", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
