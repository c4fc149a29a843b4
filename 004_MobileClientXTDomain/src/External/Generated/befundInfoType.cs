namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class befundInfoType {
        
        private string parameterField;
        
        private string messwertField;
        
        private string messwertEinheitField;
        
        private string bewertungField;
        
        private string deklarierterGehaltField;
        
        private string deklarierterGehaltEinheitField;
        
        private string bewertungDeklariertField;
        
        private string befundField;
        
        public string parameter {
            get {
                return this.parameterField;
            }
            set {
                this.parameterField = value;
            }
        }
        
        public string messwert {
            get {
                return this.messwertField;
            }
            set {
                this.messwertField = value;
            }
        }
        
        public string messwertEinheit {
            get {
                return this.messwertEinheitField;
            }
            set {
                this.messwertEinheitField = value;
            }
        }
        
        public string bewertung {
            get {
                return this.bewertungField;
            }
            set {
                this.bewertungField = value;
            }
        }
        
        public string deklarierterGehalt {
            get {
                return this.deklarierterGehaltField;
            }
            set {
                this.deklarierterGehaltField = value;
            }
        }
        
        public string deklarierterGehaltEinheit {
            get {
                return this.deklarierterGehaltEinheitField;
            }
            set {
                this.deklarierterGehaltEinheitField = value;
            }
        }
        
        public string bewertungDeklariert {
            get {
                return this.bewertungDeklariertField;
            }
            set {
                this.bewertungDeklariertField = value;
            }
        }
        
        public string befund {
            get {
                return this.befundField;
            }
            set {
                this.befundField = value;
            }
        }
    }
}
