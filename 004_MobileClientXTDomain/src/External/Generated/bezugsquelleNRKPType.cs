using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class bezugsquelleNRKPType : bezugsquelleBaseType {

        private System.Nullable<optionBezugsquelleNRKPType> artField;

        public optionBezugsquelleNRKPType art {
            get {
                return this.artField.GetValueOrDefault(optionBezugsquelleNRKPType.Hersteller);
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
    }
}
