using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class materialNRKPType {

        private katalogXTType materialField;

        private probenumfangNRKPType probenumfangField;

        public katalogXTType material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
            }
        }

        public probenumfangNRKPType probenumfang {
            get {
                return this.probenumfangField;
            }
            set {
                this.probenumfangField = value;
            }
        }
    }
}
