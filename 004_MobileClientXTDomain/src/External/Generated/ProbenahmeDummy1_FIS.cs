namespace MobileClientXT.Domain.External.Generated {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class probenahmeType {
        
        private System.Nullable<System.DateTime> datumField;
        
        private System.Nullable<System.DateTime> endeDatumField;
        
        public System.DateTime datum {
            get {
                if ((this.datumField.HasValue == true)) {
                    return this.datumField.Value;
                }
                else {
                    return default(System.DateTime);
                }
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
        
        public System.DateTime endeDatum {
            get {
                if ((this.endeDatumField.HasValue == true)) {
                    return this.endeDatumField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.endeDatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endeDatumSpecified {
            get {
                return this.endeDatumField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.endeDatumField = default(System.Nullable<System.DateTime>);
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class betriebsartProbeType {
        
        private string idField;
        
        private string nameField;
        
        private System.Nullable<long> sidField;
        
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
        
        public long sid {
            get {
                if ((this.sidField.HasValue == true)) {
                    return this.sidField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.sidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sidSpecified {
            get {
                return this.sidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.sidField = default(System.Nullable<long>);
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class gegenZweitProbeType {
        
        private katalogXTType probeField;
        
        private string siegelNummerField;
        
        private System.Nullable<System.DateTime> siegelDatumField;
        
        public katalogXTType probe {
            get {
                return this.probeField;
            }
            set {
                this.probeField = value;
            }
        }
        
        public string siegelNummer {
            get {
                return this.siegelNummerField;
            }
            set {
                this.siegelNummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime siegelDatum {
            get {
                if ((this.siegelDatumField.HasValue == true)) {
                    return this.siegelDatumField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.siegelDatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool siegelDatumSpecified {
            get {
                return this.siegelDatumField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.siegelDatumField = default(System.Nullable<System.DateTime>);
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class katalogType {
        
        private string codeField;
        
        private string bezField;
        
        private string zusatzField;
        
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string bez {
            get {
                return this.bezField;
            }
            set {
                this.bezField = value;
            }
        }
        
        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class versandType {
        private System.Nullable<System.DateTime> datumField;
        
        private System.Nullable<double> temperaturField;
        
        private katalogXTType artField;
        
        private string loggerNummerField;
        
        private katalogXTType aufbewahrungBisVersandField;
        
        private laborType labordatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime datum {
            get {
                if ((this.datumField.HasValue == true)) {
                    return this.datumField.Value;
                }
                else {
                    return default(System.DateTime);
                }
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
        
        public double temperatur {
            get {
                if ((this.temperaturField.HasValue == true)) {
                    return this.temperaturField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.temperaturField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool temperaturSpecified {
            get {
                return this.temperaturField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.temperaturField = default(System.Nullable<double>);
                }
            }
        }
        
        public katalogXTType art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        public string loggerNummer {
            get {
                return this.loggerNummerField;
            }
            set {
                this.loggerNummerField = value;
            }
        }
        
        public katalogXTType aufbewahrungBisVersand {
            get {
                return this.aufbewahrungBisVersandField;
            }
            set {
                this.aufbewahrungBisVersandField = value;
            }
        }
        
        public laborType labordaten {
            get {
                return this.labordatenField;
            }
            set {
                this.labordatenField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class laborType {
        
        private string idField;
        
        private string advKennungField;
        
        private string bezField;
        
        private katalogXTType sachgebietField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string advKennung {
            get {
                return this.advKennungField;
            }
            set {
                this.advKennungField = value;
            }
        }
        
        public string bez {
            get {
                return this.bezField;
            }
            set {
                this.bezField = value;
            }
        }
        
        public katalogXTType sachgebiet {
            get {
                return this.sachgebietField;
            }
            set {
                this.sachgebietField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class probenplanType {
        
        private string probenplanIDField;
        
        private string externeNummerField;
        
        private string bezeichnungField;
        
        private string zusatzBezeichnungField;
        
        public string probenplanID {
            get {
                return this.probenplanIDField;
            }
            set {
                this.probenplanIDField = value;
            }
        }
        
        public string externeNummer {
            get {
                return this.externeNummerField;
            }
            set {
                this.externeNummerField = value;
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
        
        public string zusatzBezeichnung {
            get {
                return this.zusatzBezeichnungField;
            }
            set {
                this.zusatzBezeichnungField = value;
            }
        }
    }
}
