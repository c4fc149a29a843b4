namespace MobileClientXT.Domain.External.Generated {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class fachbereichType {
        
        private string codeField;
        
        private string kurzbezeichnungField;

        private string bezeichnungField;

        private string letzteKontrolleArtField;

        private System.Nullable<System.DateTime> letzteKontrolleField;

        private System.Nullable<System.DateTime> naechsteKontrolleField;

        private System.Nullable<System.DateTime> letzteProbeField;

        private string risikoklasseField;

        private kontrollFristType kontrollfristField;

        private System.Collections.Generic.List<ueberwachungsbezirkType> ueberwachungsbezirkeField;

        public fachbereichType() {
            this.ueberwachungsbezirkeField = new System.Collections.Generic.List<ueberwachungsbezirkType>();
        }

        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string kurzbezeichnung {
            get {
                return this.kurzbezeichnungField;
            }
            set {
                this.kurzbezeichnungField = value;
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
        
        public string letzteKontrolleArt {
            get {
                return this.letzteKontrolleArtField;
            }
            set {
                this.letzteKontrolleArtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime letzteKontrolle {
            get {
                if ((this.letzteKontrolleField.HasValue == true)) {
                    return this.letzteKontrolleField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.letzteKontrolleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool letzteKontrolleSpecified {
            get {
                return this.letzteKontrolleField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.letzteKontrolleField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime naechsteKontrolle {
            get {
                if ((this.naechsteKontrolleField.HasValue == true)) {
                    return this.naechsteKontrolleField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.naechsteKontrolleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool naechsteKontrolleSpecified {
            get {
                return this.naechsteKontrolleField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.naechsteKontrolleField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime letzteProbe {
            get {
                if ((this.letzteProbeField.HasValue == true)) {
                    return this.letzteProbeField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.letzteProbeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool letzteProbeSpecified {
            get {
                return this.letzteProbeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.letzteProbeField = null;
                }
            }
        }
        
        public string risikoklasse {
            get {
                return this.risikoklasseField;
            }
            set {
                this.risikoklasseField = value;
            }
        }
        
        public kontrollFristType kontrollfrist {
            get {
                return this.kontrollfristField;
            }
            set {
                this.kontrollfristField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ueberwachungsbezirk", IsNullable=false)]
        public System.Collections.Generic.List<ueberwachungsbezirkType> ueberwachungsbezirke {
            get {
                return this.ueberwachungsbezirkeField;
            }
            set {
                this.ueberwachungsbezirkeField = value;
            }
        }
    }
}
