namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("WeitereTaetigkeitDummy", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class weitereTaetigkeitType {
        private taetigkeitMetaType metaField;

        private weitereTaetigkeitDataType dataField;

        public taetigkeitMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public weitereTaetigkeitDataType data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
