using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class probendatenNRKPType : probendatenBaseType
    {

        private string bezeichnungField;

        private katalogXTType tierartField;

        private System.Collections.Generic.List<materialNRKPType> materialienField;

        private katalogXTType ortProbenahmeField;

        public probendatenNRKPType()
        {
            this.materialienField = new System.Collections.Generic.List<materialNRKPType>();
        }

        public string bezeichnung
        {
            get
            {
                return this.bezeichnungField;
            }
            set
            {
                this.bezeichnungField = value;
            }
        }

        public katalogXTType tierart
        {
            get
            {
                return this.tierartField;
            }
            set
            {
                this.tierartField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("material", IsNullable = false)]
        public System.Collections.Generic.List<materialNRKPType> materialien
        {
            get
            {
                return this.materialienField;
            }
            set
            {
                this.materialienField = value;
            }
        }

        public katalogXTType ortProbenahme
        {
            get
            {
                return this.ortProbenahmeField;
            }
            set
            {
                this.ortProbenahmeField = value;
            }
        }
    }
}
