#pragma warning disable 1591

namespace MobileClientXT.Domain.External.Generated {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class LiveUpdateType {
        
        private string updateAddressField;
        
        private string lUIVersionField;
        
        private string lUISPortField;
        
        public string UpdateAddress {
            get {
                return this.updateAddressField;
            }
            set {
                this.updateAddressField = value;
            }
        }
        
        public string LUIVersion {
            get {
                return this.lUIVersionField;
            }
            set {
                this.lUIVersionField = value;
            }
        }
        
        public string LUISPort {
            get {
                return this.lUISPortField;
            }
            set {
                this.lUISPortField = value;
            }
        }
    }
}
#pragma warning restore 1591
