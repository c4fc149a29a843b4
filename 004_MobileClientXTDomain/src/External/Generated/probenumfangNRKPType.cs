using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class probenumfangNRKPType {

        private System.Nullable<double> anzahlField;

        private umfangType umfangField;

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
