using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class probendatenFMType : probendatenBaseType {

        private string handelsbezeichnungField;

        private katalogXTType futtermittelartField;

        private System.Collections.Generic.List<tierartFMType> tierartenField;

        public probendatenFMType() {
            this.tierartenField = new System.Collections.Generic.List<tierartFMType>();
        }

        public string handelsbezeichnung {
            get {
                return this.handelsbezeichnungField;
            }
            set {
                this.handelsbezeichnungField = value;
            }
        }

        public katalogXTType futtermittelart {
            get {
                return this.futtermittelartField;
            }
            set {
                this.futtermittelartField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("tierart", IsNullable = false)]
        public System.Collections.Generic.List<tierartFMType> tierarten {
            get {
                return this.tierartenField;
            }
            set {
                this.tierartenField = value;
            }
        }
    }
}
