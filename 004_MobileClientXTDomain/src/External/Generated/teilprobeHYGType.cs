using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class teilprobeHYGType {

        private System.Nullable<int> nrField;

        private katalogXTType materialField;

        private string abteilungField;

        private string entnahmeortField;

        private katalogXTType tierartField;

        public int nr {
            get {
                return this.nrField.GetValueOrDefault();
            }
            set {
                this.nrField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nrSpecified {
            get {
                return this.nrField.HasValue;
            }
            set {
                if (!value) {
                    this.nrField = null;
                }
            }
        }

        public katalogXTType material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
            }
        }

        public string abteilung {
            get {
                return this.abteilungField;
            }
            set {
                this.abteilungField = value;
            }
        }

        public string entnahmeort {
            get {
                return this.entnahmeortField;
            }
            set {
                this.entnahmeortField = value;
            }
        }

        public katalogXTType tierart {
            get {
                return this.tierartField;
            }
            set {
                this.tierartField = value;
            }
        }
    }
}
