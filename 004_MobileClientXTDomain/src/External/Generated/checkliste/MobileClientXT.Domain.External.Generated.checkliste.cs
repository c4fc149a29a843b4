namespace MobileClientXT.Domain.External.Generated.checkliste {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.galsania.de/schemas/check-list-1.0")]
    public class checklisteTypGruppe {

        private string bezeichnungField;

        private System.Collections.Generic.List<checklisteTypGruppeSpalte> spalteField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("spalte", Order=1)]
        public System.Collections.Generic.List<checklisteTypGruppeSpalte> spalte {
            get {
                return this.spalteField;
            }
            set {
                this.spalteField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.galsania.de/schemas/check-list-1.0")]
    public class checklisteTypGruppeSpalte {

        private string idField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
