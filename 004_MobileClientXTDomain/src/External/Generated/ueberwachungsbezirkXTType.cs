namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class ueberwachungsbezirkXTType {
        private string sidField;

        private string kurzbezeichnungField;

        private string bezeichnungField;

        private string ueberwacherIdField;

        private string ueberwacherNameField;

        private System.Nullable<bool> eigenerUeberwachungsbezirkField;

        public string sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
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

        public string ueberwacherId {
            get {
                return this.ueberwacherIdField;
            }
            set {
                this.ueberwacherIdField = value;
            }
        }

        public string ueberwacherName {
            get {
                return this.ueberwacherNameField;
            }
            set {
                this.ueberwacherNameField = value;
            }
        }

        public bool eigenerUeberwachungsbezirk {
            get {
                return this.eigenerUeberwachungsbezirkField.GetValueOrDefault();
            }
            set {
                this.eigenerUeberwachungsbezirkField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eigenerUeberwachungsbezirkSpecified {
            get {
                return this.eigenerUeberwachungsbezirkField.HasValue;
            }
            set {
                if (!value) {
                    this.eigenerUeberwachungsbezirkField = null;
                }
            }
        }
    }
}
