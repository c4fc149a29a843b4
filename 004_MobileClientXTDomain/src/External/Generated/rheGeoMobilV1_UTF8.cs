namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class geographischeKoordinatenType {
        private float laengeField;

        private float breiteField;

        public float laenge {
            get {
                return this.laengeField;
            }
            set {
                this.laengeField = value;
            }
        }

        public float breite {
            get {
                return this.breiteField;
            }
            set {
                this.breiteField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class kartesischeKoordinatenType {
        private string koordinatenSystemField;

        private float rechtswertField;

        private float hochwertField;

        public string koordinatenSystem {
            get {
                return this.koordinatenSystemField;
            }
            set {
                this.koordinatenSystemField = value;
            }
        }

        public float rechtswert {
            get {
                return this.rechtswertField;
            }
            set {
                this.rechtswertField = value;
            }
        }

        public float hochwert {
            get {
                return this.hochwertField;
            }
            set {
                this.hochwertField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class koordinatenType {
        private kartesischeKoordinatenType kartesischeKoordinatenField;

        private geographischeKoordinatenType geographischeKoordinatenField;

        public kartesischeKoordinatenType kartesischeKoordinaten {
            get {
                return this.kartesischeKoordinatenField;
            }
            set {
                this.kartesischeKoordinatenField = value;
            }
        }

        public geographischeKoordinatenType geographischeKoordinaten {
            get {
                return this.geographischeKoordinatenField;
            }
            set {
                this.geographischeKoordinatenField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class auftragFmBetriebType {
        private string idField;

        private string auftragNrField;

        private string prozesscodeField;

        private System.Nullable<bool> meineField;

        private string nachkontrollterminField;

        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public string auftragNr {
            get {
                return this.auftragNrField;
            }
            set {
                this.auftragNrField = value;
            }
        }

        public string prozesscode {
            get {
                return this.prozesscodeField;
            }
            set {
                this.prozesscodeField = value;
            }
        }

        public bool meine {
            get {
                return this.meineField.GetValueOrDefault();
            }
            set {
                this.meineField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool meineSpecified {
            get {
                return this.meineField.HasValue;
            }
            set {
                if (!value) {
                    this.meineField = null;
                }
            }
        }

        public string nachkontrolltermin {
            get {
                return this.nachkontrollterminField;
            }
            set {
                this.nachkontrollterminField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class kontrollFristXTType {
        private string einheitField;

        private string einheitBezField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string einheit {
            get {
                return this.einheitField;
            }
            set {
                this.einheitField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string einheitBez {
            get {
                return this.einheitBezField;
            }
            set {
                this.einheitBezField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
