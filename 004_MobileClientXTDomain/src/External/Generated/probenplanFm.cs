namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("probenplanFm", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class probenplanFmType : probenplanBaseType {
        
        private katalogXTType probenartField;
        
        private katalogXTType futtermittelartkategorieField;
        
        private System.Collections.Generic.List<katalogXTType> futtermittelartenField;
        
        private katalogXTType betriebsartkategorieField;
        
        private System.Collections.Generic.List<katalogXTType> betriebsartenField;
        
        private System.Collections.Generic.List<untersuchungsauftragType> untersuchungsauftraegeField;
        
        public probenplanFmType() {
            this.untersuchungsauftraegeField = new System.Collections.Generic.List<untersuchungsauftragType>();
            this.betriebsartenField = new System.Collections.Generic.List<katalogXTType>();
            this.futtermittelartenField = new System.Collections.Generic.List<katalogXTType>();
        }
        
        public katalogXTType probenart {
            get {
                return this.probenartField;
            }
            set {
                this.probenartField = value;
            }
        }
        
        public katalogXTType futtermittelartkategorie {
            get {
                return this.futtermittelartkategorieField;
            }
            set {
                this.futtermittelartkategorieField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("futtermittelart", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> futtermittelarten {
            get {
                return this.futtermittelartenField;
            }
            set {
                this.futtermittelartenField = value;
            }
        }
        
        public katalogXTType betriebsartkategorie {
            get {
                return this.betriebsartkategorieField;
            }
            set {
                this.betriebsartkategorieField = value;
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
        
        [System.Xml.Serialization.XmlArrayItemAttribute("untersuchungsauftrag", IsNullable=false)]
        public System.Collections.Generic.List<untersuchungsauftragType> untersuchungsauftraege {
            get {
                return this.untersuchungsauftraegeField;
            }
            set {
                this.untersuchungsauftraegeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class untersuchungsauftragType {
        
        private parameterType parameterField;
        
        private katalogXTType masseinheitField;
        
        private katalogXTType bezugsmasseinheitField;
        
        public parameterType parameter {
            get {
                return this.parameterField;
            }
            set {
                this.parameterField = value;
            }
        }
        
        public katalogXTType masseinheit {
            get {
                return this.masseinheitField;
            }
            set {
                this.masseinheitField = value;
            }
        }
        
        public katalogXTType bezugsmasseinheit {
            get {
                return this.bezugsmasseinheitField;
            }
            set {
                this.bezugsmasseinheitField = value;
            }
        }
    }
}
