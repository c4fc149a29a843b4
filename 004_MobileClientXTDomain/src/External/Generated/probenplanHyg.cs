namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("probenplanHyg", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class probenplanHygType : probenplanBaseType {
        
        private katalogXTType probenartField;
        
        private System.Collections.Generic.List<hygMaterialType> hygMaterialienField;
        
        private System.Collections.Generic.List<katalogXTType> untersuchungszieleField;
        
        public probenplanHygType() {
            this.untersuchungszieleField = new System.Collections.Generic.List<katalogXTType>();
            this.hygMaterialienField = new System.Collections.Generic.List<hygMaterialType>();
        }
        
        public katalogXTType probenart {
            get {
                return this.probenartField;
            }
            set {
                this.probenartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("hygMaterial", IsNullable=false)]
        public System.Collections.Generic.List<hygMaterialType> hygMaterialien {
            get {
                return this.hygMaterialienField;
            }
            set {
                this.hygMaterialienField = value;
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
    public class hygMaterialType {
        
        private katalogXTType materialField;
        
        private katalogXTType tierartField;
        
        private System.Nullable<int> anzahlField;
        
        private System.Nullable<bool> vorbelegungField;
        
        public katalogXTType material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
            }
        }
        
        public katalogXTType tierart {
            get {
                return this.tierartField;
            }
            set {
                this.tierartField = value;
            }
        }
        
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
        
        public bool vorbelegung {
            get {
                return this.vorbelegungField.GetValueOrDefault();
            }
            set {
                this.vorbelegungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vorbelegungSpecified {
            get {
                return this.vorbelegungField.HasValue;
            }
            set {
                if (value == false) {
                    this.vorbelegungField = null;
                }
            }
        }
    }
}
