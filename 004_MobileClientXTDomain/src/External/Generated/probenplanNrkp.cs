namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("probenplanNrkp", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class probenplanNrkpType : probenplanBaseType {
        
        private katalogXTType probenartField;
        
        private katalogXTType nrkpTierartField;
        
        private System.Collections.Generic.List<nrkpMaterialType> nrkpMaterialienField;
        
        private katalogXTType probenahmeOrtField;

        private System.Collections.Generic.List<katalogXTType> stoffgruppenField;
        
        private System.Collections.Generic.List<katalogXTType> untersuchungszieleField;
        
        public probenplanNrkpType() {
            this.untersuchungszieleField = new System.Collections.Generic.List<katalogXTType>();
            this.stoffgruppenField = new System.Collections.Generic.List<katalogXTType>();
            this.nrkpMaterialienField = new System.Collections.Generic.List<nrkpMaterialType>();
        }
        
        public katalogXTType probenart {
            get {
                return this.probenartField;
            }
            set {
                this.probenartField = value;
            }
        }
        
        public katalogXTType nrkpTierart {
            get {
                return this.nrkpTierartField;
            }
            set {
                this.nrkpTierartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("nrkpMaterial", IsNullable=false)]
        public System.Collections.Generic.List<nrkpMaterialType> nrkpMaterialien {
            get {
                return this.nrkpMaterialienField;
            }
            set {
                this.nrkpMaterialienField = value;
            }
        }
        
        public katalogXTType probenahmeOrt {
            get {
                return this.probenahmeOrtField;
            }
            set {
                this.probenahmeOrtField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("stoffgruppe", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> stoffgruppen {
            get {
                return this.stoffgruppenField;
            }
            set {
                this.stoffgruppenField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class nrkpMaterialType {
        
        private katalogXTType materialField;
        
        private string bemerkungField;
        
        private probenumfangPPType probenumfangField;
        
        public katalogXTType material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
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
        
        public probenumfangPPType probenumfang {
            get {
                return this.probenumfangField;
            }
            set {
                this.probenumfangField = value;
            }
        }
    }
}
