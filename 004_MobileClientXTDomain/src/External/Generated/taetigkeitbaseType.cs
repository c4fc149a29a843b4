namespace MobileClientXT.Domain.External.Generated {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(weitereTaetigkeitDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(kontrolleTaetigkeitType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(kontrolleTaetigkeitFMType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(kontrolleTaetigkeitInfoType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probendatenTaetigkeitInfoType))]
    public class taetigkeitbaseType {
        
        public taetigkeitbaseType() {
            this.behoerdenpersonalField = new System.Collections.Generic.List<begleitpersonType>();
            this.betriebspersonalField = new System.Collections.Generic.List<betriebspersonType>();
            this.schwerpunkteField = new System.Collections.Generic.List<katalogXTType>();
            this.betriebsartenField = new System.Collections.Generic.List<betriebsartBetriebstammXTType>();
        }
        
        private string idField;
        
        private katalogXTType taetigkeitsArtField;
        
        private System.Nullable<System.DateTime> datumField;
        
        private System.Nullable<System.DateTime> datum2Field;
        
        private personType ueberwacherField;
        
        private ueberwachungsbehoerdeType ueberwachungsbehoerdeField;
        
        private System.Collections.Generic.List<betriebsartBetriebstammXTType> betriebsartenField;
        
        private System.Collections.Generic.List<katalogXTType> schwerpunkteField;
        
        private System.Collections.Generic.List<betriebspersonType> betriebspersonalField;
        
        private System.Collections.Generic.List<begleitpersonType> behoerdenpersonalField;
        
        private string bemerkungField;
        
        private string vorgangsidField;
        
        private System.Nullable<bool> emailErlaubenField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public katalogXTType taetigkeitsArt {
            get {
                return this.taetigkeitsArtField;
            }
            set {
                this.taetigkeitsArtField = value;
            }
        }
        
        public System.DateTime datum {
            get {
                return this.datumField.GetValueOrDefault();
            }
            set {
                this.datumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumSpecified {
            get {
                return this.datumField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.datumField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        public System.DateTime datum2 {
            get {
                return this.datum2Field.GetValueOrDefault();
            }
            set {
                this.datum2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datum2Specified {
            get {
                return this.datum2Field.HasValue;
            }
            set {
                if ((value == false)) {
                    this.datum2Field = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        public personType ueberwacher {
            get {
                return this.ueberwacherField;
            }
            set {
                this.ueberwacherField = value;
            }
        }
        
        public ueberwachungsbehoerdeType ueberwachungsbehoerde {
            get {
                return this.ueberwachungsbehoerdeField;
            }
            set {
                this.ueberwachungsbehoerdeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("betriebsart", IsNullable=false)]
        public System.Collections.Generic.List<betriebsartBetriebstammXTType> betriebsarten {
            get {
                return this.betriebsartenField;
            }
            set {
                this.betriebsartenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("schwerpunkt", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> schwerpunkte {
            get {
                return this.schwerpunkteField;
            }
            set {
                this.schwerpunkteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("begleitperson", IsNullable=false)]
        public System.Collections.Generic.List<betriebspersonType> betriebspersonal {
            get {
                return this.betriebspersonalField;
            }
            set {
                this.betriebspersonalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("begleitperson", IsNullable=false)]
        public System.Collections.Generic.List<begleitpersonType> behoerdenpersonal {
            get {
                return this.behoerdenpersonalField;
            }
            set {
                this.behoerdenpersonalField = value;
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
        
        public string vorgangsid {
            get {
                return this.vorgangsidField;
            }
            set {
                this.vorgangsidField = value;
            }
        }
        
        public bool emailErlauben {
            get {
                return this.emailErlaubenField.GetValueOrDefault();
            }
            set {
                this.emailErlaubenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emailErlaubenSpecified {
            get {
                return this.emailErlaubenField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.emailErlaubenField = default(System.Nullable<bool>);
                }
            }
        }
    }
}
