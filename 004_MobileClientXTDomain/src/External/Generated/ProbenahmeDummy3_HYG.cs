namespace MobileClientXT.Domain.External.Generated {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("ProbenahmeDummy3", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class importHYGDataRequestType {
        
        private taetigkeitMetaType metaField;
        
        private probenahmeHYGDataType dataField;
        
        public taetigkeitMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public probenahmeHYGDataType data {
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
    public class probenahmeHYGDataType : probenahmeBaseType {
        private probendatenHYGType probendatenField;
        
        private probenmerkmaleHYGType probenmerkmaleField;
        
        private System.Collections.Generic.List<katalogXTType> geplanteUntersuchungszieleField;
        
        public probenahmeHYGDataType() {
            this.geplanteUntersuchungszieleField = new System.Collections.Generic.List<katalogXTType>();
        }
        
        public probendatenHYGType probendaten {
            get {
                return this.probendatenField;
            }
            set {
                this.probendatenField = value;
            }
        }
        
        public probenmerkmaleHYGType probenmerkmale {
            get {
                return this.probenmerkmaleField;
            }
            set {
                this.probenmerkmaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("geplantesUntersuchungsziel", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> geplanteUntersuchungsziele {
            get {
                return this.geplanteUntersuchungszieleField;
            }
            set {
                this.geplanteUntersuchungszieleField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class probenmerkmaleHYGType {
        
        private katalogXTType anlieferortField;
        
        private string temperaturmessungField;
        
        public katalogXTType anlieferort {
            get {
                return this.anlieferortField;
            }
            set {
                this.anlieferortField = value;
            }
        }
        
        public string temperaturmessung {
            get {
                return this.temperaturmessungField;
            }
            set {
                this.temperaturmessungField = value;
            }
        }
    }
}
