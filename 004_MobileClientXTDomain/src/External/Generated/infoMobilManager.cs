namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class sortimentDMType {
        private string sortimentIDField;

        private System.Nullable<long> sidField;

        private string bezeichnungField;

        private string mengeField;

        private string infoField;

        public string sortimentID {
            get {
                return this.sortimentIDField;
            }
            set {
                this.sortimentIDField = value;
            }
        }

        public long sid {
            get {
                return this.sidField.GetValueOrDefault();
            }
            set {
                this.sidField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sidSpecified {
            get {
                return this.sidField.HasValue;
            }
            set {
                if (!value) {
                    this.sidField = null;
                }
            }
        }

        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }

        public string menge {
            get {
                return this.mengeField;
            }
            set {
                this.mengeField = value;
            }
        }

        public string info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class sortimentBetriebsartSetType {
        private string betriebsartIDField;

        public string betriebsartID {
            get {
                return this.betriebsartIDField;
            }
            set {
                this.betriebsartIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class sortimentFMType {
        private string sortimentIDField;

        private System.Nullable<long> sidField;

        private string bezeichnungField;

        private string mengeField;

        private System.Collections.Generic.List<katalogXTType> zusatzstoffeField;

        private System.Collections.Generic.List<katalogXTType> herkunftslaenderField;

        private System.Collections.Generic.List<sortimentBetriebsartSetType> betriebsartenField;

        private System.Collections.Generic.List<katalogXTType> tierartenField;

        private string infoField;

        private string bemerkungField;

        public sortimentFMType() {
            this.tierartenField = new System.Collections.Generic.List<katalogXTType>();
            this.betriebsartenField = new System.Collections.Generic.List<sortimentBetriebsartSetType>();
            this.herkunftslaenderField = new System.Collections.Generic.List<katalogXTType>();
            this.zusatzstoffeField = new System.Collections.Generic.List<katalogXTType>();
        }

        public string sortimentID {
            get {
                return this.sortimentIDField;
            }
            set {
                this.sortimentIDField = value;
            }
        }

        public long sid {
            get {
                return this.sidField.GetValueOrDefault();
            }
            set {
                this.sidField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sidSpecified {
            get {
                return this.sidField.HasValue;
            }
            set {
                if (!value) {
                    this.sidField = null;
                }
            }
        }

        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }

        public string menge {
            get {
                return this.mengeField;
            }
            set {
                this.mengeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("zusatzstoff", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> zusatzstoffe {
            get {
                return this.zusatzstoffeField;
            }
            set {
                this.zusatzstoffeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("herkunftsland", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> herkunftslaender {
            get {
                return this.herkunftslaenderField;
            }
            set {
                this.herkunftslaenderField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("betriebsart", IsNullable=false)]
        public System.Collections.Generic.List<sortimentBetriebsartSetType> betriebsarten {
            get {
                return this.betriebsartenField;
            }
            set {
                this.betriebsartenField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("tierart", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> tierarten {
            get {
                return this.tierartenField;
            }
            set {
                this.tierartenField = value;
            }
        }

        public string info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }

        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class sortimentGesamtType {
        private System.Collections.Generic.List<sortimentFMType> sortimentFMField;

        private System.Collections.Generic.List<sortimentDMType> sortimentDMField;

        public sortimentGesamtType() {
            this.sortimentDMField = new System.Collections.Generic.List<sortimentDMType>();
            this.sortimentFMField = new System.Collections.Generic.List<sortimentFMType>();
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("futtermittel", IsNullable=false)]
        public System.Collections.Generic.List<sortimentFMType> sortimentFM {
            get {
                return this.sortimentFMField;
            }
            set {
                this.sortimentFMField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("duengemittel", IsNullable=false)]
        public System.Collections.Generic.List<sortimentDMType> sortimentDM {
            get {
                return this.sortimentDMField;
            }
            set {
                this.sortimentDMField = value;
            }
        }
    }
}
