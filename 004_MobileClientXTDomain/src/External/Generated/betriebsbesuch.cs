namespace MobileClientXT.Domain.External.Generated {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("BetriebsBesuchDummy", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class betriebsbesuchType {
        private taetigkeitMetaType metaField;

        private betriebsbesuchDataType dataField;

        public taetigkeitMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public betriebsbesuchDataType data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betriebsbesuchDataType {
        private string idField;

        private string nameField;

        private string nummerField;

        private System.Nullable<System.DateTime> starttimeField;

        private System.Nullable<System.DateTime> endtimeField;

        private string remarkField;

        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string nummer {
            get {
                return this.nummerField;
            }
            set {
                this.nummerField = value;
            }
        }
        
        public System.DateTime starttime {
            get {
                if ((this.starttimeField == null)) {
                    return default(System.DateTime);
                }
                else {
                    return ((System.DateTime)(this.starttimeField));
                }
            }
            set {
                this.starttimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool starttimeSpecified {
            get {
                return this.starttimeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.starttimeField = new System.Nullable<System.DateTime>();
                }
            }
        }
        
        public System.DateTime endtime {
            get {
                if ((this.endtimeField == null)) {
                    return default(System.DateTime);
                }
                else {
                    return ((System.DateTime)(this.endtimeField));
                }
            }
            set {
                this.endtimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endtimeSpecified {
            get {
                return this.endtimeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.endtimeField = new System.Nullable<System.DateTime>();
                }
            }
        }
        
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
    }
}
