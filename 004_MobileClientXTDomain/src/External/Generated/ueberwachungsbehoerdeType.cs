namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class ueberwachungsbehoerdeType {
        
        private string bezeichnungField;
        
        private string zusatzBezeichnungField;
        
        private kennungBehoerdeType kennungField;
        
        private noCommonTypeAdressType adresseField;
        
        private kommunikationsmittelType kommunikationsmittelField;
        
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        public string zusatzBezeichnung {
            get {
                return this.zusatzBezeichnungField;
            }
            set {
                this.zusatzBezeichnungField = value;
            }
        }
        
        public kennungBehoerdeType kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
        
        public noCommonTypeAdressType adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        public kommunikationsmittelType kommunikationsmittel {
            get {
                return this.kommunikationsmittelField;
            }
            set {
                this.kommunikationsmittelField = value;
            }
        }
    }
}
