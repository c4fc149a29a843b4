namespace MobileClientXT.Domain.External.Generated {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("RisikobeurteilungDummy1", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class risikobeurteilungType {
        private taetigkeitMetaType metaField;
        
        private risikobeurteilungkomplexXTType dataField;
        
        public taetigkeitMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public risikobeurteilungkomplexXTType data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
