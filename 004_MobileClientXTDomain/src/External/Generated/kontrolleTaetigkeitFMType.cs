namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class kontrolleTaetigkeitFMType : kontrolleTaetigkeitType {
        
        private System.Collections.Generic.List<kennzeichnungsKontrollPositionType> kennzeichnungsKontrolleField;
        
        private auftragFmType auftragFmField;
        
        public kontrolleTaetigkeitFMType() {
            this.kennzeichnungsKontrolleField = new System.Collections.Generic.List<kennzeichnungsKontrollPositionType>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("kennzeichnungsKontrollPosition", IsNullable=false)]
        public System.Collections.Generic.List<kennzeichnungsKontrollPositionType> kennzeichnungsKontrolle {
            get {
                return this.kennzeichnungsKontrolleField;
            }
            set {
                this.kennzeichnungsKontrolleField = value;
            }
        }
        
        public auftragFmType auftragFm {
            get {
                return this.auftragFmField;
            }
            set {
                this.auftragFmField = value;
            }
        }
    }
}
