namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class kommunikationsmittelType {
        
        private string telefonnummerField;
        
        private string faxnummerField;
        
        private string emailadresseField;
        
        public string telefonnummer {
            get {
                return this.telefonnummerField;
            }
            set {
                this.telefonnummerField = value;
            }
        }
        
        public string faxnummer {
            get {
                return this.faxnummerField;
            }
            set {
                this.faxnummerField = value;
            }
        }
        
        public string emailadresse {
            get {
                return this.emailadresseField;
            }
            set {
                this.emailadresseField = value;
            }
        }
    }
}
