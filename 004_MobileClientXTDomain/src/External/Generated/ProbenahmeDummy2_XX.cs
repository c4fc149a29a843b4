namespace MobileClientXT.Domain.External.Generated {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("ProbenahmeDummy2", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class importFMDataRequestType {
        
        private taetigkeitMetaType metaField;
        
        private probenahmeFMDataType dataField;
        
        public taetigkeitMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public probenahmeFMDataType data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class probenahmeFMDataType : probenahmeBaseType {
        
        private probendatenFMType probendatenField;
        
        private System.Collections.Generic.List<bezugsquelleFMType> bezugsquellenField;
        
        private katalogXTType inverkehrbringerField;
        
        private probenmerkmaleFMType probenmerkmaleField;
        
        private System.Collections.Generic.List<untersuchungsauftragFMType> untersuchungsauftraegeField;
        
        public probenahmeFMDataType() {
            this.untersuchungsauftraegeField = new System.Collections.Generic.List<untersuchungsauftragFMType>();
            this.bezugsquellenField = new System.Collections.Generic.List<bezugsquelleFMType>();
        }
        
        public probendatenFMType probendaten {
            get {
                return this.probendatenField;
            }
            set {
                this.probendatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("bezugsquelle", IsNullable=false)]
        public System.Collections.Generic.List<bezugsquelleFMType> bezugsquellen {
            get {
                return this.bezugsquellenField;
            }
            set {
                this.bezugsquellenField = value;
            }
        }
        
        public katalogXTType inverkehrbringer {
            get {
                return this.inverkehrbringerField;
            }
            set {
                this.inverkehrbringerField = value;
            }
        }
        
        public probenmerkmaleFMType probenmerkmale {
            get {
                return this.probenmerkmaleField;
            }
            set {
                this.probenmerkmaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("untersuchungsauftrag", IsNullable=false)]
        public System.Collections.Generic.List<untersuchungsauftragFMType> untersuchungsauftraege {
            get {
                return this.untersuchungsauftraegeField;
            }
            set {
                this.untersuchungsauftraegeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class probenmerkmaleFMType {
        
        private string identifikationPartieField;
        
        private katalogXTType futtermittelformField;
        
        private katalogXTType herkunftField;
        
        private katalogXTType herkunftstaatField;
        
        private System.Nullable<bool> oekoFuttermittelField;
        
        private System.Nullable<System.DateTime> hergestelltAmField;
        
        private System.Nullable<System.DateTime> geliefertAmField;
        
        private string liefernrField;
        
        private katalogXTType liefernachweisField;
        
        private haltbarkeitType haltbarkeitField;
        
        private string entnahmeortField;
        
        private katalogXTType abteilungField;
        
        private katalogXTType verschlussartField;
        
        private katalogXTType kennzeichnungGebindeField;
        
        private probenumfangFMType beprobteMengeField;
        
        private probenumfangFMType vorgefundeneMengeField;
        
        private probenumfangFMType gelieferteMengeField;
        
        public string identifikationPartie {
            get {
                return this.identifikationPartieField;
            }
            set {
                this.identifikationPartieField = value;
            }
        }
        
        public katalogXTType futtermittelform {
            get {
                return this.futtermittelformField;
            }
            set {
                this.futtermittelformField = value;
            }
        }
        
        public katalogXTType herkunft {
            get {
                return this.herkunftField;
            }
            set {
                this.herkunftField = value;
            }
        }
        
        public katalogXTType herkunftstaat {
            get {
                return this.herkunftstaatField;
            }
            set {
                this.herkunftstaatField = value;
            }
        }
        
        public bool oekoFuttermittel {
            get {
                if ((this.oekoFuttermittelField.HasValue == true)) {
                    return this.oekoFuttermittelField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.oekoFuttermittelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oekoFuttermittelSpecified {
            get {
                return this.oekoFuttermittelField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.oekoFuttermittelField = default(System.Nullable<bool>);
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime hergestelltAm {
            get {
                if ((this.hergestelltAmField.HasValue == true)) {
                    return this.hergestelltAmField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.hergestelltAmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hergestelltAmSpecified {
            get {
                return this.hergestelltAmField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hergestelltAmField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime geliefertAm {
            get {
                if ((this.geliefertAmField.HasValue == true)) {
                    return this.geliefertAmField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.geliefertAmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool geliefertAmSpecified {
            get {
                return this.geliefertAmField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.geliefertAmField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        public string liefernr {
            get {
                return this.liefernrField;
            }
            set {
                this.liefernrField = value;
            }
        }
        
        public katalogXTType liefernachweis {
            get {
                return this.liefernachweisField;
            }
            set {
                this.liefernachweisField = value;
            }
        }
        
        public haltbarkeitType haltbarkeit {
            get {
                return this.haltbarkeitField;
            }
            set {
                this.haltbarkeitField = value;
            }
        }
        
        public string entnahmeort {
            get {
                return this.entnahmeortField;
            }
            set {
                this.entnahmeortField = value;
            }
        }
        
        public katalogXTType abteilung {
            get {
                return this.abteilungField;
            }
            set {
                this.abteilungField = value;
            }
        }
        
        public katalogXTType verschlussart {
            get {
                return this.verschlussartField;
            }
            set {
                this.verschlussartField = value;
            }
        }
        
        public katalogXTType kennzeichnungGebinde {
            get {
                return this.kennzeichnungGebindeField;
            }
            set {
                this.kennzeichnungGebindeField = value;
            }
        }
        
        public probenumfangFMType beprobteMenge {
            get {
                return this.beprobteMengeField;
            }
            set {
                this.beprobteMengeField = value;
            }
        }
        
        public probenumfangFMType vorgefundeneMenge {
            get {
                return this.vorgefundeneMengeField;
            }
            set {
                this.vorgefundeneMengeField = value;
            }
        }
        
        public probenumfangFMType gelieferteMenge {
            get {
                return this.gelieferteMengeField;
            }
            set {
                this.gelieferteMengeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class probenumfangFMType {
        
        private System.Nullable<double> anzahlField;
        
        private umfangType umfangField;
        
        private string gesamtmengeField;
        
        public double anzahl {
            get {
                if ((this.anzahlField.HasValue == true)) {
                    return this.anzahlField.Value;
                }
                else {
                    return 0;
                }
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
                if ((value == false)) {
                    this.anzahlField = default(System.Nullable<double>);
                }
            }
        }
        
        public umfangType umfang {
            get {
                return this.umfangField;
            }
            set {
                this.umfangField = value;
            }
        }
        
        public string gesamtmenge {
            get {
                return this.gesamtmengeField;
            }
            set {
                this.gesamtmengeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class untersuchungsauftragFMType {
        
        private katalogXTType parameterField;
        
        private katalogXTType masseinheitField;
        
        private katalogXTType bezugsmasseinheitField;
        
        private string deklarierterWertField;
        
        private string bemerkungField;
        
        private System.Nullable<bool> verdachtField;
        
        private string advKennungLaborField;
        
        public katalogXTType parameter {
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
        
        public string deklarierterWert {
            get {
                return this.deklarierterWertField;
            }
            set {
                this.deklarierterWertField = value;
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
        
        public bool verdacht {
            get {
                if ((this.verdachtField.HasValue == true)) {
                    return this.verdachtField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.verdachtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verdachtSpecified {
            get {
                return this.verdachtField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.verdachtField = default(System.Nullable<bool>);
                }
            }
        }
        
        public string advKennungLabor {
            get {
                return this.advKennungLaborField;
            }
            set {
                this.advKennungLaborField = value;
            }
        }
    }
}
