namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(fachbereichXTType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(fachbereichDMXTType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(fachbereichFMXTType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(fachbereichLMXTType))]
    public class fachbereichstammXTType {
        private string letzteKontrolleArtField;

        private System.Nullable<System.DateTime> letzteKontrolleField;

        private System.Nullable<System.DateTime> naechsteKontrolleField;

        private System.Nullable<System.DateTime> letzteProbeField;

        public string letzteKontrolleArt {
            get {
                return this.letzteKontrolleArtField;
            }
            set {
                this.letzteKontrolleArtField = value;
            }
        }

        public System.DateTime letzteKontrolle {
            get {
                return this.letzteKontrolleField.GetValueOrDefault();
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
                if (!value) {
                    this.letzteKontrolleField = null;
                }
            }
        }

        public System.DateTime naechsteKontrolle {
            get {
                return this.naechsteKontrolleField.GetValueOrDefault();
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
                if (!value) {
                    this.naechsteKontrolleField = null;
                }
            }
        }

        public System.DateTime letzteProbe {
            get {
                return this.letzteProbeField.GetValueOrDefault();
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
                if (!value) {
                    this.letzteProbeField = null;
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class fachbereichDMXTType : fachbereichstammXTType {

        private katalogXTType trivialbezeichnungField;

        public katalogXTType trivialbezeichnung {
            get {
                return this.trivialbezeichnungField;
            }
            set {
                this.trivialbezeichnungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class fachbereichFMXTType : fachbereichstammXTType {
        private risikobeurteilungenInfoXTType risikobeurteilungenField;

        private ueberwachungsbezirkXTType ueberwachungsbezirkField;

        private katalogXTType risikobeurteilungsartField;

        private System.Collections.Generic.List<long> auswaehlbareRisikopunkteField;

        private kontrollFristXTType kontrollfristField;

        private System.Nullable<bool> risikobeurteilungJNField;

        private auftragFmBetriebType auftragField;

        public fachbereichFMXTType() {
            this.auswaehlbareRisikopunkteField = new System.Collections.Generic.List<long>();
        }

        public risikobeurteilungenInfoXTType risikobeurteilungen {
            get {
                return this.risikobeurteilungenField;
            }
            set {
                this.risikobeurteilungenField = value;
            }
        }

        public ueberwachungsbezirkXTType ueberwachungsbezirk {
            get {
                return this.ueberwachungsbezirkField;
            }
            set {
                this.ueberwachungsbezirkField = value;
            }
        }

        public katalogXTType risikobeurteilungsart {
            get {
                return this.risikobeurteilungsartField;
            }
            set {
                this.risikobeurteilungsartField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("sid", IsNullable=false)]
        public System.Collections.Generic.List<long> auswaehlbareRisikopunkte {
            get {
                return this.auswaehlbareRisikopunkteField;
            }
            set {
                this.auswaehlbareRisikopunkteField = value;
            }
        }

        public kontrollFristXTType kontrollfrist {
            get {
                return this.kontrollfristField;
            }
            set {
                this.kontrollfristField = value;
            }
        }

        public bool risikobeurteilungJN {
            get {
                return this.risikobeurteilungJNField.GetValueOrDefault();
            }
            set {
                this.risikobeurteilungJNField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikobeurteilungJNSpecified {
            get {
                return this.risikobeurteilungJNField.HasValue;
            }
            set {
                if (!value) {
                    this.risikobeurteilungJNField = null;
                }
            }
        }

        public auftragFmBetriebType auftrag {
            get {
                return this.auftragField;
            }
            set {
                this.auftragField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class fachbereichLMXTType : fachbereichstammXTType {
        private risikobeurteilungenInfoXTType risikobeurteilungenField;

        private ueberwachungsbezirkXTType ueberwachungsbezirkField;

        private katalogXTType risikobeurteilungsartField;

        private kontrollFristXTType kontrollfristField;

        private System.Nullable<bool> risikobeurteilungJNField;

        public risikobeurteilungenInfoXTType risikobeurteilungen {
            get {
                return this.risikobeurteilungenField;
            }
            set {
                this.risikobeurteilungenField = value;
            }
        }

        public ueberwachungsbezirkXTType ueberwachungsbezirk {
            get {
                return this.ueberwachungsbezirkField;
            }
            set {
                this.ueberwachungsbezirkField = value;
            }
        }

        public katalogXTType risikobeurteilungsart {
            get {
                return this.risikobeurteilungsartField;
            }
            set {
                this.risikobeurteilungsartField = value;
            }
        }

        public kontrollFristXTType kontrollfrist {
            get {
                return this.kontrollfristField;
            }
            set {
                this.kontrollfristField = value;
            }
        }

        public bool risikobeurteilungJN {
            get {
                return this.risikobeurteilungJNField.GetValueOrDefault();
            }
            set {
                this.risikobeurteilungJNField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikobeurteilungJNSpecified {
            get {
                return this.risikobeurteilungJNField.HasValue;
            }
            set {
                if (!value) {
                    this.risikobeurteilungJNField = null;
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class fachbereichXTType : fachbereichstammXTType {

        private string bezeichnungField;

        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
    }
}
