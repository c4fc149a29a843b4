using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class probenumfangType {

        private System.Nullable<bool> anzahlCaField;

        private System.Nullable<double> anzahlField;

        private umfangType umfangField;

        public bool anzahlCa {
            get {
                return this.anzahlCaField.GetValueOrDefault();
            }
            set {
                this.anzahlCaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlCaSpecified {
            get {
                return this.anzahlCaField.HasValue;
            }
            set {
                if (!value) {
                    this.anzahlCaField = null;
                }
            }
        }

        public double anzahl {
            get {
                return this.anzahlField.GetValueOrDefault();
            }
            set {
                this.anzahlField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSpecified {
            get {
                return this.anzahlField.HasValue;
            }
            set {
                if (!value) {
                    this.anzahlField = null;
                }
            }
        }

        public umfangType umfang {
            get {
                return this.umfangField;
            }
            set {
                this.umfangField = value;
            }
        }
    }
}
