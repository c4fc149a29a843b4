namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class probendatenTaetigkeitInfoType : taetigkeitbaseType {
        
        private string probenIDField;
        
        private string laborNummerField;
        
        private string bezeichnungField;
        
        private string itemField;
        
        private ItemChoiceType1 itemElementNameField;
        
        private string futtermittelBezField;
        
        private string tierartField;
        
        private string mengeField;
        
        private string gegenZweitProbeField;
        
        private string standAusgangField;
        
        private string inverkehrbringerField;
        
        private System.Collections.Generic.List<verstossType> beanstandungenField;
        
        private System.Collections.Generic.List<befundInfoType> befundeField;
        
        public probendatenTaetigkeitInfoType() {
            this.befundeField = new System.Collections.Generic.List<befundInfoType>();
            this.beanstandungenField = new System.Collections.Generic.List<verstossType>();
        }
        
        public string probenID {
            get {
                return this.probenIDField;
            }
            set {
                this.probenIDField = value;
            }
        }
        
        public string laborNummer {
            get {
                return this.laborNummerField;
            }
            set {
                this.laborNummerField = value;
            }
        }
        
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("futtermittel", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("warengruppe", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        public string futtermittelBez {
            get {
                return this.futtermittelBezField;
            }
            set {
                this.futtermittelBezField = value;
            }
        }
        
        public string tierart {
            get {
                return this.tierartField;
            }
            set {
                this.tierartField = value;
            }
        }
        
        public string menge {
            get {
                return this.mengeField;
            }
            set {
                this.mengeField = value;
            }
        }
        
        public string gegenZweitProbe {
            get {
                return this.gegenZweitProbeField;
            }
            set {
                this.gegenZweitProbeField = value;
            }
        }
        
        public string standAusgang {
            get {
                return this.standAusgangField;
            }
            set {
                this.standAusgangField = value;
            }
        }
        
        public string inverkehrbringer {
            get {
                return this.inverkehrbringerField;
            }
            set {
                this.inverkehrbringerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("verstoss", IsNullable=false)]
        public System.Collections.Generic.List<verstossType> beanstandungen {
            get {
                return this.beanstandungenField;
            }
            set {
                this.beanstandungenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("befund", IsNullable=false)]
        public System.Collections.Generic.List<befundInfoType> befunde {
            get {
                return this.befundeField;
            }
            set {
                this.befundeField = value;
            }
        }
    }
}
