namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("probenplanLm", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class probenplanLmType : probenplanBaseType {
        
        private katalogXTType probenartField;
        
        private System.Collections.Generic.List<produktartType> produktartenField;
        
        private System.Collections.Generic.List<katalogXTType> betriebsartenField;
        
        private probenumfangPPType probenumfangField;
        
        private System.Collections.Generic.List<katalogXTType> untersuchungszieleField;
        
        private string bemerkungInternField;
        
        public probenplanLmType() {
            this.untersuchungszieleField = new System.Collections.Generic.List<katalogXTType>();
            this.betriebsartenField = new System.Collections.Generic.List<katalogXTType>();
            this.produktartenField = new System.Collections.Generic.List<produktartType>();
        }
        
        public katalogXTType probenart {
            get {
                return this.probenartField;
            }
            set {
                this.probenartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("produktart", IsNullable=false)]
        public System.Collections.Generic.List<produktartType> produktarten {
            get {
                return this.produktartenField;
            }
            set {
                this.produktartenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("betriebsart", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> betriebsarten {
            get {
                return this.betriebsartenField;
            }
            set {
                this.betriebsartenField = value;
            }
        }
        
        public probenumfangPPType probenumfang {
            get {
                return this.probenumfangField;
            }
            set {
                this.probenumfangField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("untersuchungsziel", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> untersuchungsziele {
            get {
                return this.untersuchungszieleField;
            }
            set {
                this.untersuchungszieleField = value;
            }
        }
        
        public string bemerkungIntern {
            get {
                return this.bemerkungInternField;
            }
            set {
                this.bemerkungInternField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class probenumfangPPType {
        
        private System.Nullable<int> anzahlField;
        
        private katalogXTType gebindeField;
        
        private System.Nullable<double> mengeField;
        
        private katalogXTType einheitField;
        
        public int anzahl {
            get {
                return this.anzahlField.GetValueOrDefault();
            }
            set {
                this.anzahlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSpecified {
            get {
                return this.anzahlField.HasValue;
            }
            set {
                if (value == false) {
                    this.anzahlField = null;
                }
            }
        }
        
        public katalogXTType gebinde {
            get {
                return this.gebindeField;
            }
            set {
                this.gebindeField = value;
            }
        }
        
        public double menge {
            get {
                return this.mengeField.GetValueOrDefault();
            }
            set {
                this.mengeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mengeSpecified {
            get {
                return this.mengeField.HasValue;
            }
            set {
                if (value == false) {
                    this.mengeField = null;
                }
            }
        }
        
        public katalogXTType einheit {
            get {
                return this.einheitField;
            }
            set {
                this.einheitField = value;
            }
        }
    }
}
