namespace MobileClientXT.Domain.External.Generated {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class probenahmeNRKPDataType : probenahmeBaseType {
        private probendatenNRKPType probendatenField;
        
        private beprobtesTierNRKPType beprobtesTierField;
        
        private System.Collections.Generic.List<bezugsquelleNRKPType> bezugsquellenField;
        
        private probenmerkmaleNRKPType probenmerkmaleField;
        
        private System.Collections.Generic.List<katalogXTType> stoffgruppenField;
        
        public probenahmeNRKPDataType() {
            this.stoffgruppenField = new System.Collections.Generic.List<katalogXTType>();
            this.bezugsquellenField = new System.Collections.Generic.List<bezugsquelleNRKPType>();
        }
        
        public probendatenNRKPType probendaten {
            get {
                return this.probendatenField;
            }
            set {
                this.probendatenField = value;
            }
        }
        
        public beprobtesTierNRKPType beprobtesTier {
            get {
                return this.beprobtesTierField;
            }
            set {
                this.beprobtesTierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("bezugsquelle", IsNullable=false)]
        public System.Collections.Generic.List<bezugsquelleNRKPType> bezugsquellen {
            get {
                return this.bezugsquellenField;
            }
            set {
                this.bezugsquellenField = value;
            }
        }
        
        public probenmerkmaleNRKPType probenmerkmale {
            get {
                return this.probenmerkmaleField;
            }
            set {
                this.probenmerkmaleField = value;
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class beprobtesTierNRKPType {
        
        private bezugsquelleBaseType tierhalterField;
        
        private externeProbenkennungType externeProbenkennungField;
        
        private katalogXTType geschlechtField;
        
        private System.Nullable<bool> traechtigField;
        
        private katalogXTType haltungsformWildField;
        
        private katalogXTType haltungsformGefluegelField;
        
        private System.Nullable<int> alterField;
        
        public bezugsquelleBaseType tierhalter {
            get {
                return this.tierhalterField;
            }
            set {
                this.tierhalterField = value;
            }
        }
        
        public externeProbenkennungType externeProbenkennung {
            get {
                return this.externeProbenkennungField;
            }
            set {
                this.externeProbenkennungField = value;
            }
        }
        
        public katalogXTType geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
            }
        }
        
        public bool traechtig {
            get {
                if ((this.traechtigField.HasValue == true)) {
                    return this.traechtigField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.traechtigField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool traechtigSpecified {
            get {
                return this.traechtigField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.traechtigField = default(System.Nullable<bool>);
                }
            }
        }
        
        public katalogXTType haltungsformWild {
            get {
                return this.haltungsformWildField;
            }
            set {
                this.haltungsformWildField = value;
            }
        }
        
        public katalogXTType haltungsformGefluegel {
            get {
                return this.haltungsformGefluegelField;
            }
            set {
                this.haltungsformGefluegelField = value;
            }
        }
        
        public int alter {
            get {
                if ((this.alterField.HasValue == true)) {
                    return this.alterField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.alterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alterSpecified {
            get {
                return this.alterField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.alterField = default(System.Nullable<int>);
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class probenmerkmaleNRKPType {
        
        private katalogXTType entnahmeplatzField;
        
        private System.Nullable<double> kuehltemperaturField;
        
        private System.Nullable<double> kerntemperaturField;
        
        private katalogXTType beVerarbeitungField;
        
        private katalogXTType verpackungsmaterialField;
        
        private string geliefertAmField;
        
        private string rechnungVomField;
        
        private string hergestelltAmField;
        
        private katalogXTType herkunftslandField;
        
        private string herkunftgemeindeField;
        
        private katalogXTType naehereAngabenHerkunftField;
        
        private katalogXTType zusaetzlicheAngabeMatrixcodeField;
        
        public katalogXTType entnahmeplatz {
            get {
                return this.entnahmeplatzField;
            }
            set {
                this.entnahmeplatzField = value;
            }
        }
        
        public double kuehltemperatur {
            get {
                if ((this.kuehltemperaturField.HasValue == true)) {
                    return this.kuehltemperaturField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.kuehltemperaturField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kuehltemperaturSpecified {
            get {
                return this.kuehltemperaturField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.kuehltemperaturField = default(System.Nullable<double>);
                }
            }
        }
        
        public double kerntemperatur {
            get {
                if ((this.kerntemperaturField.HasValue == true)) {
                    return this.kerntemperaturField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.kerntemperaturField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kerntemperaturSpecified {
            get {
                return this.kerntemperaturField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.kerntemperaturField = default(System.Nullable<double>);
                }
            }
        }
        
        public katalogXTType beVerarbeitung {
            get {
                return this.beVerarbeitungField;
            }
            set {
                this.beVerarbeitungField = value;
            }
        }
        
        public katalogXTType verpackungsmaterial {
            get {
                return this.verpackungsmaterialField;
            }
            set {
                this.verpackungsmaterialField = value;
            }
        }
        
        public string geliefertAm {
            get {
                return this.geliefertAmField;
            }
            set {
                this.geliefertAmField = value;
            }
        }
        
        public string rechnungVom {
            get {
                return this.rechnungVomField;
            }
            set {
                this.rechnungVomField = value;
            }
        }
        
        public string hergestelltAm {
            get {
                return this.hergestelltAmField;
            }
            set {
                this.hergestelltAmField = value;
            }
        }
        
        public katalogXTType herkunftsland {
            get {
                return this.herkunftslandField;
            }
            set {
                this.herkunftslandField = value;
            }
        }
        
        public string herkunftgemeinde {
            get {
                return this.herkunftgemeindeField;
            }
            set {
                this.herkunftgemeindeField = value;
            }
        }
        
        public katalogXTType naehereAngabenHerkunft {
            get {
                return this.naehereAngabenHerkunftField;
            }
            set {
                this.naehereAngabenHerkunftField = value;
            }
        }
        
        public katalogXTType zusaetzlicheAngabeMatrixcode {
            get {
                return this.zusaetzlicheAngabeMatrixcodeField;
            }
            set {
                this.zusaetzlicheAngabeMatrixcodeField = value;
            }
        }
    }
}
