using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class bezogeneVorhandeneMengeType {

        private System.Nullable<bool> bezogeneAnzahlCaField;

        private System.Nullable<double> bezogeneAnzahlField;

        private System.Nullable<bool> vorhandeneAnzahlCaField;

        private System.Nullable<double> vorhandeneAnzahlField;

        private umfangType umfangField;

        public bool bezogeneAnzahlCa {
            get {
                return this.bezogeneAnzahlCaField.GetValueOrDefault();
            }
            set {
                this.bezogeneAnzahlCaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bezogeneAnzahlCaSpecified {
            get {
                return this.bezogeneAnzahlCaField.HasValue;
            }
            set {
                if (!value) {
                    this.bezogeneAnzahlCaField = null;
                }
            }
        }

        public double bezogeneAnzahl {
            get {
                return this.bezogeneAnzahlField.GetValueOrDefault();
            }
            set {
                this.bezogeneAnzahlField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bezogeneAnzahlSpecified {
            get {
                return this.bezogeneAnzahlField.HasValue;
            }
            set {
                if (!value) {
                    this.bezogeneAnzahlField = null;
                }
            }
        }

        public bool vorhandeneAnzahlCa {
            get {
                return this.vorhandeneAnzahlCaField.GetValueOrDefault();
            }
            set {
                this.vorhandeneAnzahlCaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vorhandeneAnzahlCaSpecified {
            get {
                return this.vorhandeneAnzahlCaField.HasValue;
            }
            set {
                if (!value) {
                    this.vorhandeneAnzahlCaField = null;
                }
            }
        }

        public double vorhandeneAnzahl {
            get {
                return this.vorhandeneAnzahlField.GetValueOrDefault();
            }
            set {
                this.vorhandeneAnzahlField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vorhandeneAnzahlSpecified {
            get {
                return this.vorhandeneAnzahlField.HasValue;
            }
            set {
                if (!value) {
                    this.vorhandeneAnzahlField = null;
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
