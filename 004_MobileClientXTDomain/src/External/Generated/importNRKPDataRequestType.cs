namespace MobileClientXT.Domain.External.Generated {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("ProbenahmeDummy4", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class importNRKPDataRequestType {
        
        private taetigkeitMetaType metaField;
        
        private probenahmeNRKPDataType dataField;
        
        public taetigkeitMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public probenahmeNRKPDataType data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
