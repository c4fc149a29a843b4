namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class verstossType {
        
        private string idField;

        private string lfdnrField;
        
        private katalogXTType verstossArtField;
        
        private string bezeichnungField;
        
        private System.Nullable<bool> anordnungJNField;
        
        private System.Nullable<bool> ahndungJNField;
        
        private System.Nullable<bool> verstossJNField;
        
        private System.Nullable<System.DateTime> fristBisField;
        
        private string verstosstextField;
        
        private string behebungstextField;
        
        private kontrollbereichBetriebType kontrollbereichField;
        
        private string zuFuttermittelField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        public katalogXTType verstossArt {
            get {
                return this.verstossArtField;
            }
            set {
                this.verstossArtField = value;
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
        
        public bool anordnungJN {
            get {
                return this.anordnungJNField.GetValueOrDefault();
            }
            set {
                this.anordnungJNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anordnungJNSpecified {
            get {
                return this.anordnungJNField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.anordnungJNField = default(System.Nullable<bool>);
                }
            }
        }
        
        public bool ahndungJN {
            get {
                return this.ahndungJNField.GetValueOrDefault();
            }
            set {
                this.ahndungJNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ahndungJNSpecified {
            get {
                return this.ahndungJNField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.ahndungJNField = default(System.Nullable<bool>);
                }
            }
        }

        public bool verstossJN {
            get {
                return this.verstossJNField.GetValueOrDefault();
            }
            set {
                this.verstossJNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verstossJNSpecified {
            get {
                return this.verstossJNField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.verstossJNField = default(System.Nullable<bool>);
                }
            }
        }
        
        public System.DateTime fristBis {
            get {
                return this.fristBisField.GetValueOrDefault();
            }
            set {
                this.fristBisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fristBisSpecified {
            get {
                return this.fristBisField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.fristBisField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        public string verstosstext {
            get {
                return this.verstosstextField;
            }
            set {
                this.verstosstextField = value;
            }
        }
        
        public string behebungstext {
            get {
                return this.behebungstextField;
            }
            set {
                this.behebungstextField = value;
            }
        }
        
        public kontrollbereichBetriebType kontrollbereich {
            get {
                return this.kontrollbereichField;
            }
            set {
                this.kontrollbereichField = value;
            }
        }
        
        public string zuFuttermittel {
            get {
                return this.zuFuttermittelField;
            }
            set {
                this.zuFuttermittelField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class kontrollbereichBetriebType {
        
        private string idField;
        
        private System.Nullable<int> lfdnrField;
        
        private katalogXTType bereichsartField;
        
        private string nameField;
        
        private string fbField;
        
        private System.Nullable<System.DateTime> gueltigVonField;
        
        private System.Nullable<System.DateTime> gueltigBisField;
        
        private string bemerkungField;
        
        private string infoField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public int lfdnr {
            get {
                return this.lfdnrField.GetValueOrDefault();
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lfdnrSpecified {
            get {
                return this.lfdnrField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lfdnrField = default(System.Nullable<int>);
                }
            }
        }
        
        public katalogXTType bereichsart {
            get {
                return this.bereichsartField;
            }
            set {
                this.bereichsartField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string fb {
            get {
                return this.fbField;
            }
            set {
                this.fbField = value;
            }
        }
        
        public System.DateTime gueltigVon {
            get {
                return this.gueltigVonField.GetValueOrDefault();
            }
            set {
                this.gueltigVonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gueltigVonSpecified {
            get {
                return this.gueltigVonField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gueltigVonField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        public System.DateTime gueltigBis {
            get {
                return this.gueltigBisField.GetValueOrDefault();
            }
            set {
                this.gueltigBisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gueltigBisSpecified {
            get {
                return this.gueltigBisField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gueltigBisField = default(System.Nullable<System.DateTime>);
                }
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
        
        public string info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
    }
}
