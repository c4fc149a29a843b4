namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("risikobeurteilungBetrieb", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class risikobeurteilungenXTType {
        
        private risikobeurteilungkomplexXTType risikobeurteilungField;
        
        private System.Collections.Generic.List<risikobeurteilungsimpleXTTyp> risikobeurteilungshistorieField;
        
        public risikobeurteilungenXTType() {
            this.risikobeurteilungshistorieField = new System.Collections.Generic.List<risikobeurteilungsimpleXTTyp>();
        }
        
        public risikobeurteilungkomplexXTType risikobeurteilung {
            get {
                return this.risikobeurteilungField;
            }
            set {
                this.risikobeurteilungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("risikobeurteilungshistorie")]
        public System.Collections.Generic.List<risikobeurteilungsimpleXTTyp> risikobeurteilungshistorie {
            get {
                return this.risikobeurteilungshistorieField;
            }
            set {
                this.risikobeurteilungshistorieField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(risikobeurteilungkomplexXTType))]
    public class risikobeurteilungsimpleXTTyp {
        
        private System.DateTime datumField;
        
        private personType ueberwacherField;
        
        private betriebsartBetriebstammXTType betriebsartField;
        
        private risikobeurteilungErgebnisType ergebnisField;
        
        private risikobeurteilungErgebnisSmileyType ergebnisSmileyField;
        
        public System.DateTime datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        public personType ueberwacher {
            get {
                return this.ueberwacherField;
            }
            set {
                this.ueberwacherField = value;
            }
        }
        
        public betriebsartBetriebstammXTType betriebsart {
            get {
                return this.betriebsartField;
            }
            set {
                this.betriebsartField = value;
            }
        }
        
        public risikobeurteilungErgebnisType ergebnis {
            get {
                return this.ergebnisField;
            }
            set {
                this.ergebnisField = value;
            }
        }
        
        public risikobeurteilungErgebnisSmileyType ergebnisSmiley {
            get {
                return this.ergebnisSmileyField;
            }
            set {
                this.ergebnisSmileyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class risikobeurteilungkomplexXTType : risikobeurteilungsimpleXTTyp {
        
        private katalogXTType beurteilungsartField;
        
        private string erzeugtauskontrolleidField;
        
        private risikobeurteilungdetailXTType risikodetailsField;
        
        private string anhoerungsTextField;
        
        public katalogXTType beurteilungsart {
            get {
                return this.beurteilungsartField;
            }
            set {
                this.beurteilungsartField = value;
            }
        }
        
        public string erzeugtauskontrolleid {
            get {
                return this.erzeugtauskontrolleidField;
            }
            set {
                this.erzeugtauskontrolleidField = value;
            }
        }
        
        public risikobeurteilungdetailXTType risikodetails {
            get {
                return this.risikodetailsField;
            }
            set {
                this.risikodetailsField = value;
            }
        }
        
        public string anhoerungsText {
            get {
                return this.anhoerungsTextField;
            }
            set {
                this.anhoerungsTextField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class risikobeurteilungdetailXTType {
        
        private string risikochecklistcodeField;
        
        private System.Collections.Generic.List<risikobeurteilungspunktXTType> risikobeurteilungspunktField;
        
        public risikobeurteilungdetailXTType() {
            this.risikobeurteilungspunktField = new System.Collections.Generic.List<risikobeurteilungspunktXTType>();
        }
        
        public string risikochecklistcode {
            get {
                return this.risikochecklistcodeField;
            }
            set {
                this.risikochecklistcodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("risikobeurteilungspunkt")]
        public System.Collections.Generic.List<risikobeurteilungspunktXTType> risikobeurteilungspunkt {
            get {
                return this.risikobeurteilungspunktField;
            }
            set {
                this.risikobeurteilungspunktField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class risikobeurteilungspunktXTType {
        
        private katalogXTType merkmalField;
        
        private katalogXTType merkmalHauptgruppeField;
        
        private katalogXTType merkmalWertField;
        
        private System.Nullable<double> punkteField;
        
        private string bemerkungField;
        
        public katalogXTType merkmal {
            get {
                return this.merkmalField;
            }
            set {
                this.merkmalField = value;
            }
        }
        
        public katalogXTType merkmalHauptgruppe {
            get {
                return this.merkmalHauptgruppeField;
            }
            set {
                this.merkmalHauptgruppeField = value;
            }
        }
        
        public katalogXTType merkmalWert {
            get {
                return this.merkmalWertField;
            }
            set {
                this.merkmalWertField = value;
            }
        }
        
        public double punkte {
            get {
                return this.punkteField.GetValueOrDefault();
            }
            set {
                this.punkteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool punkteSpecified {
            get {
                return this.punkteField.HasValue;
            }
            set {
                if (value == false) {
                    this.punkteField = null;
                }
            }
        }
        
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(risikobeurteilungErgebnisType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(risikobeurteilungErgebnisSmileyType))]
    public class risikobeurteilungErgebnisBasisType {
        
        private katalogXTType klassenArtField;
        
        private double punkteField;
        
        public katalogXTType klassenArt {
            get {
                return this.klassenArtField;
            }
            set {
                this.klassenArtField = value;
            }
        }
        
        public double punkte {
            get {
                return this.punkteField;
            }
            set {
                this.punkteField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class risikobeurteilungErgebnisType : risikobeurteilungErgebnisBasisType {
        
        private double betriebsartpunkteField;
        
        private zeitraumInXTType kontrollfristField;
        
        public double betriebsartpunkte {
            get {
                return this.betriebsartpunkteField;
            }
            set {
                this.betriebsartpunkteField = value;
            }
        }
        
        public zeitraumInXTType kontrollfrist {
            get {
                return this.kontrollfristField;
            }
            set {
                this.kontrollfristField = value;
            }
        }
    }
}
