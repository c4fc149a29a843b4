namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class risikobeurteilungspunktInfoXTType {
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
                if (!value) {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class risikobeurteilungdetailInfoXTType {
        private string risikochecklistcodeField;

        private System.Collections.Generic.List<risikobeurteilungspunktInfoXTType> risikobeurteilungspunktField;

        public risikobeurteilungdetailInfoXTType() {
            this.risikobeurteilungspunktField = new System.Collections.Generic.List<risikobeurteilungspunktInfoXTType>();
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
        public System.Collections.Generic.List<risikobeurteilungspunktInfoXTType> risikobeurteilungspunkt {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(risikobeurteilungErgebnisSmileyInfoType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(risikobeurteilungErgebnisInfoType))]
    public class risikobeurteilungErgebnisInfoBasisType {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class risikobeurteilungErgebnisSmileyInfoType : risikobeurteilungErgebnisInfoBasisType {

        private System.Nullable<SmileyFarbWertungInfoType> farbWertungField;

        public SmileyFarbWertungInfoType farbWertung {
            get {
                return this.farbWertungField.HasValue ? this.farbWertungField.Value : SmileyFarbWertungInfoType.gruen;
            }
            set {
                this.farbWertungField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool farbWertungSpecified {
            get {
                return this.farbWertungField.HasValue;
            }
            set {
                if (!value) {
                    this.farbWertungField = null;
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class risikobeurteilungErgebnisInfoType : risikobeurteilungErgebnisInfoBasisType {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(risikobeurteilungkomplexInfoXTType))]
    public class risikobeurteilungsimpleInfoXTTyp {
        private System.DateTime datumField;

        private personType ueberwacherField;

        private betriebsartBetriebstammXTType betriebsartField;

        private risikobeurteilungErgebnisInfoType ergebnisField;

        private risikobeurteilungErgebnisSmileyInfoType ergebnisSmileyField;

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

        public risikobeurteilungErgebnisInfoType ergebnis {
            get {
                return this.ergebnisField;
            }
            set {
                this.ergebnisField = value;
            }
        }

        public risikobeurteilungErgebnisSmileyInfoType ergebnisSmiley {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class risikobeurteilungkomplexInfoXTType : risikobeurteilungsimpleInfoXTTyp {
        private katalogXTType beurteilungsartField;

        private string erzeugtauskontrolleidField;

        private risikobeurteilungdetailInfoXTType risikodetailsField;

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

        public risikobeurteilungdetailInfoXTType risikodetails {
            get {
                return this.risikodetailsField;
            }
            set {
                this.risikodetailsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class risikobeurteilungenInfoXTType {
        private risikobeurteilungkomplexInfoXTType risikobeurteilungField;

        private System.Collections.Generic.List<risikobeurteilungsimpleInfoXTTyp> risikobeurteilungshistorieField;

        public risikobeurteilungenInfoXTType() {
            this.risikobeurteilungshistorieField = new System.Collections.Generic.List<risikobeurteilungsimpleInfoXTTyp>();
        }

        public risikobeurteilungkomplexInfoXTType risikobeurteilung {
            get {
                return this.risikobeurteilungField;
            }
            set {
                this.risikobeurteilungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("risikobeurteilungshistorie")]
        public System.Collections.Generic.List<risikobeurteilungsimpleInfoXTTyp> risikobeurteilungshistorie {
            get {
                return this.risikobeurteilungshistorieField;
            }
            set {
                this.risikobeurteilungshistorieField = value;
            }
        }
    }
}
