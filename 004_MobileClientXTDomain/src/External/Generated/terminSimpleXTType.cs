namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(terminInfoType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class terminSimpleXTType {
        
        private string idField;
        
        private katalogXTType terminartField;
        
        private string bemerkungField;
        
        private object itemField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public katalogXTType terminart {
            get {
                return this.terminartField;
            }
            set {
                this.terminartField = value;
            }
        }
        
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("datum", typeof(System.DateTime))]
        [System.Xml.Serialization.XmlElementAttribute("terminIn", typeof(zeitraumInXTType))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class terminInfoType : terminSimpleXTType {
        
        private string zuTaetigkeitIdField;
        
        private string zuTaetigkeitBezField;
        
        private System.Nullable<System.DateTime> zuTaetigkeitDatumField;
        
        private string ueberwacherField;
        
        public string zuTaetigkeitId {
            get {
                return this.zuTaetigkeitIdField;
            }
            set {
                this.zuTaetigkeitIdField = value;
            }
        }
        
        public string zuTaetigkeitBez {
            get {
                return this.zuTaetigkeitBezField;
            }
            set {
                this.zuTaetigkeitBezField = value;
            }
        }
        
        public System.DateTime zuTaetigkeitDatum {
            get {
                return this.zuTaetigkeitDatumField.GetValueOrDefault();
            }
            set {
                this.zuTaetigkeitDatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zuTaetigkeitDatumSpecified {
            get {
                return this.zuTaetigkeitDatumField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.zuTaetigkeitDatumField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        public string ueberwacher {
            get {
                return this.ueberwacherField;
            }
            set {
                this.ueberwacherField = value;
            }
        }
    }
}
