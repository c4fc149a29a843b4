using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class haltbarkeitType {

        private System.Nullable<optionMhdVerbrauchsdatumType> artField;

        private string wertField;

        public optionMhdVerbrauchsdatumType art {
            get {
                return this.artField.GetValueOrDefault(optionMhdVerbrauchsdatumType.mhd);
            }
            set {
                this.artField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool artSpecified {
            get {
                return this.artField.HasValue;
            }
            set {
                if (!value) {
                    this.artField = null;
                }
            }
        }

        public string wert {
            get {
                return this.wertField;
            }
            set {
                this.wertField = value;
            }
        }
    }
}
