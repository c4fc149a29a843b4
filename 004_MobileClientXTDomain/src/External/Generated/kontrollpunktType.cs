namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class kontrollpunktType {
        
        private string idField;
        
        private System.Nullable<int> lfdnrField;
        
        private katalogXTType kontrollpunktArtField;
        
        private string zuKontrollbereichidField;
        
        private string verstossBehebungsTextField;
        
        private kontrolleVerstossType verstossField;
        
        private string behebungsTextField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int lfdnr {
            get {
                return this.lfdnrField.GetValueOrDefault();
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lfdnrSpecified {
            get {
                return this.lfdnrField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lfdnrField = default(System.Nullable<int>);
                }
            }
        }
        
        public katalogXTType kontrollpunktArt {
            get {
                return this.kontrollpunktArtField;
            }
            set {
                this.kontrollpunktArtField = value;
            }
        }

        public string zuKontrollbereichid {
            get {
                return this.zuKontrollbereichidField;
            }
            set {
                this.zuKontrollbereichidField = value;
            }
        }
        
        public string verstossBehebungsText {
            get {
                return this.verstossBehebungsTextField;
            }
            set {
                this.verstossBehebungsTextField = value;
            }
        }
        
        public kontrolleVerstossType verstoss {
            get {
                return this.verstossField;
            }
            set {
                this.verstossField = value;
            }
        }
        
        public string behebungsText {
            get {
                return this.behebungsTextField;
            }
            set {
                this.behebungsTextField = value;
            }
        }
    }
}
