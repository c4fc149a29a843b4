namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class ausgangsstoffDMType {
        
        private string ausgangsstoffIDField;
        
        private System.Nullable<long> sidField;
        
        private string bezeichnungField;
        
        private katalogXTType duengemittelArtField;
        
        private string infoField;
        
        public string ausgangsstoffID {
            get {
                return this.ausgangsstoffIDField;
            }
            set {
                this.ausgangsstoffIDField = value;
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
                    this.sidField = null;
                }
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
        
        public katalogXTType duengemittelArt {
            get {
                return this.duengemittelArtField;
            }
            set {
                this.duengemittelArtField = value;
            }
        }
        
        public string info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
    }
}
