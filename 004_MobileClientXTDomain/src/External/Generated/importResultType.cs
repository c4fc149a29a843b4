#pragma warning disable 1591

namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    using System;
    using System.CodeDom.Compiler;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("ImportResponse", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class TaetigkeitImportResponseType {
        
        private metaType metaField;
        
        private System.Collections.Generic.List<importResultType> importResultField;
        
        public TaetigkeitImportResponseType() {
            this.importResultField = new System.Collections.Generic.List<importResultType>();
        }
        
        public metaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importResult")]
        public System.Collections.Generic.List<importResultType> importResult {
            get {
                return this.importResultField;
            }
            set {
                this.importResultField = value;
            }
        }
    }
}

namespace MobileClientXT.Domain.External.Generated {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class importResultType {
        
        private importResultTypeStatus statusField;
        
        private string idField;
        
        private string messageField;
        
        public importResultTypeStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
}
#pragma warning restore 1591
