using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(bezugsquelleNRKPType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(bezugsquelleFMType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(bezugsquelleType))]
    public class bezugsquelleBaseType {

        private string bezeichnungField;

        private string zusatzBezeichnungField;

        private bezugsquelleBaseTypeKennung kennungField;

        private noCommonTypeAdressType adresseField;

        private string zusatzField;

        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }

        public string zusatzBezeichnung {
            get {
                return this.zusatzBezeichnungField;
            }
            set {
                this.zusatzBezeichnungField = value;
            }
        }

        public bezugsquelleBaseTypeKennung kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }

        public noCommonTypeAdressType adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }

        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class bezugsquelleType : bezugsquelleBaseType {

        private System.Nullable<optionBezugsquelleType> artField;

        private System.Nullable<bool> inverkehrbringerField;

        public optionBezugsquelleType art {
            get {
                return this.artField.GetValueOrDefault(optionBezugsquelleType.Hersteller);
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

        public bool inverkehrbringer {
            get {
                return this.inverkehrbringerField.GetValueOrDefault();
            }
            set {
                this.inverkehrbringerField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inverkehrbringerSpecified {
            get {
                return this.inverkehrbringerField.HasValue;
            }
            set {
                if (!value) {
                    this.inverkehrbringerField = null;
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class bezugsquelleBaseTypeKennung {
        
        private string galsaniaNummerField;
        
        private string galsaniaIDField;
        
        public string galsaniaNummer {
            get {
                return this.galsaniaNummerField;
            }
            set {
                this.galsaniaNummerField = value;
            }
        }
        
        public string galsaniaID {
            get {
                return this.galsaniaIDField;
            }
            set {
                this.galsaniaIDField = value;
            }
        }
    }
}
