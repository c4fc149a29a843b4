namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class kontrolleTaetigkeitInfoType : taetigkeitbaseType {
        
        private string standAusgangField;
        
        private string aktenzeichenField;
        
        private string schwerpunktTextField;
        
        private System.Collections.Generic.List<verstossType> kontrollpunkteField;
        
        public kontrolleTaetigkeitInfoType() {
            this.kontrollpunkteField = new System.Collections.Generic.List<verstossType>();
        }
        
        public string standAusgang {
            get {
                return this.standAusgangField;
            }
            set {
                this.standAusgangField = value;
            }
        }
        
        public string aktenzeichen {
            get {
                return this.aktenzeichenField;
            }
            set {
                this.aktenzeichenField = value;
            }
        }
        
        public string schwerpunktText {
            get {
                return this.schwerpunktTextField;
            }
            set {
                this.schwerpunktTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("verstoss", IsNullable=false)]
        public System.Collections.Generic.List<verstossType> kontrollpunkte {
            get {
                return this.kontrollpunkteField;
            }
            set {
                this.kontrollpunkteField = value;
            }
        }
    }
}
