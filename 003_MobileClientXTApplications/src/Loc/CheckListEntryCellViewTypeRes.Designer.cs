namespace MobileClientXT.Applications.Loc {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class CheckListEntryCellViewTypeRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal CheckListEntryCellViewTypeRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.CheckListEntryCellViewTypeRes", typeof(CheckListEntryCellViewTypeRes).Assembly);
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
        
        public static string IsCheckedMandatory {
            get {
                return ResourceManager.GetString("IsCheckedMandatory", resourceCulture);
            }
        }
        
        public static string ValidationRulePflicht {
            get {
                return ResourceManager.GetString("ValidationRulePflicht", resourceCulture);
            }
        }
        
        public static string ValidationRuleSoll {
            get {
                return ResourceManager.GetString("ValidationRuleSoll", resourceCulture);
            }
        }
    }
}
