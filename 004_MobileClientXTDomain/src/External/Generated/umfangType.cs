using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class umfangType {

        private katalogXTType gebindeField;

        private System.Nullable<bool> mengeCaField;

        private System.Nullable<double> mengeField;

        private katalogXTType einheitField;

        public katalogXTType gebinde {
            get {
                return this.gebindeField;
            }
            set {
                this.gebindeField = value;
            }
        }

        public bool mengeCa {
            get {
                return this.mengeCaField.GetValueOrDefault();
            }
            set {
                this.mengeCaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mengeCaSpecified {
            get {
                return this.mengeCaField.HasValue;
            }
            set {
                if (!value) {
                    this.mengeCaField = null;
                }
            }
        }

        public double menge {
            get {
                return this.mengeField.GetValueOrDefault();
            }
            set {
                this.mengeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mengeSpecified {
            get {
                return this.mengeField.HasValue;
            }
            set {
                if (!value) {
                    this.mengeField = null;
                }
            }
        }

        public katalogXTType einheit {
            get {
                return this.einheitField;
            }
            set {
                this.einheitField = value;
            }
        }
    }
}
