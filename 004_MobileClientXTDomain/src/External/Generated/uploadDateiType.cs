namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("DateiUpload", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class uploadDateiType {
        private string instanceIDField;

        private string taetigkeitIdField;

        private string establishmentIDField;

        private documentXTType documentField;

        public string instanceID {
            get {
                return this.instanceIDField;
            }
            set {
                this.instanceIDField = value;
            }
        }
        
        public string taetigkeitId {
            get {
                return this.taetigkeitIdField;
            }
            set {
                this.taetigkeitIdField = value;
            }
        }
        
        public string establishmentID {
            get {
                return this.establishmentIDField;
            }
            set {
                this.establishmentIDField = value;
            }
        }
        
        public documentXTType document {
            get {
                return this.documentField;
            }
            set {
                this.documentField = value;
            }
        }
    }
}
