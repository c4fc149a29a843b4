namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("KontrolleDummy1", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class kontrolleType {
        private taetigkeitMetaType metaField;

        private kontrolleTaetigkeitType dataField;

        public taetigkeitMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public kontrolleTaetigkeitType data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
