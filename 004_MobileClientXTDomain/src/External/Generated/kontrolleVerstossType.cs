namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class kontrolleVerstossType {
        
        private bool verstossJNField;
        
        private zeitraumInXTType fristBisField;
        
        private System.Nullable<bool> unverzueglichJNField;
        
        private System.Nullable<System.DateTime> datumBisField;
        
        public bool verstossJN {
            get {
                return this.verstossJNField;
            }
            set {
                this.verstossJNField = value;
            }
        }
        
        public zeitraumInXTType fristBis {
            get {
                return this.fristBisField;
            }
            set {
                this.fristBisField = value;
            }
        }
        
        public bool unverzueglichJN {
            get {
                return this.unverzueglichJNField.GetValueOrDefault();
            }
            set {
                this.unverzueglichJNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unverzueglichJNSpecified {
            get {
                return this.unverzueglichJNField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.unverzueglichJNField = default(System.Nullable<bool>);
                }
            }
        }
        
        public System.DateTime datumBis {
            get {
                return this.datumBisField.GetValueOrDefault();
            }
            set {
                this.datumBisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumBisSpecified {
            get {
                return this.datumBisField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.datumBisField = default(System.Nullable<System.DateTime>);
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class zeitraumInXTType {
        
        private System.Nullable<double> zeitraumInField;
        
        private System.Nullable<zeitraumInEinheitType> zeitraumInEinheitField;
        
        public double zeitraumIn {
            get {
                return this.zeitraumInField.GetValueOrDefault();
            }
            set {
                this.zeitraumInField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zeitraumInSpecified {
            get {
                return this.zeitraumInField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.zeitraumInField = default(System.Nullable<double>);
                }
            }
        }
        
        public zeitraumInEinheitType zeitraumInEinheit {
            get {
                return this.zeitraumInEinheitField.GetValueOrDefault(zeitraumInEinheitType.Tage);
            }
            set {
                this.zeitraumInEinheitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zeitraumInEinheitSpecified {
            get {
                return this.zeitraumInEinheitField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.zeitraumInEinheitField = default(System.Nullable<zeitraumInEinheitType>);
                }
            }
        }
    }
    
}
