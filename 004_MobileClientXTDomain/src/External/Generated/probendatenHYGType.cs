using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class probendatenHYGType : probendatenBaseType {

        private string bezeichnungField;

        private System.Collections.Generic.List<teilprobeHYGType> teilprobenField;

        public probendatenHYGType() {
            this.teilprobenField = new System.Collections.Generic.List<teilprobeHYGType>();
        }

        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("teilprobe", IsNullable = false)]
        public System.Collections.Generic.List<teilprobeHYGType> teilproben {
            get {
                return this.teilprobenField;
            }
            set {
                this.teilprobenField = value;
            }
        }
    }
}
