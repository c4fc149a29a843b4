namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probenplanNrkpType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probenplanFmType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probenplanHygType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probenplanLmType))]
    public class probenplanBaseType {
        
        private string idField;
        
        private kennungPlanType kennungPlanField;
        
        private string bezeichnungField;
        
        private string zusatzbezeichnungField;
        
        private System.Nullable<int> sollField;
        
        private string bemerkungField;
        
        private zeitraumType entnahmeZeitraumField;
        
        private zeitraumType anlieferZeitraumField;
        
        private System.Collections.Generic.List<katalogXTType> schwerpunkteField;
        
        private System.Collections.Generic.List<betriebPPType> betriebeField;
        
        private laborDatenType laborDatenField;
        
        private System.Collections.Generic.List<string> ueberwacherField;
        
        private string deletedField;
        
        private System.Nullable<bool> meineField;
        
        public probenplanBaseType() {
            this.ueberwacherField = new System.Collections.Generic.List<string>();
            this.betriebeField = new System.Collections.Generic.List<betriebPPType>();
            this.schwerpunkteField = new System.Collections.Generic.List<katalogXTType>();
        }
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public kennungPlanType kennungPlan {
            get {
                return this.kennungPlanField;
            }
            set {
                this.kennungPlanField = value;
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
        
        public string zusatzbezeichnung {
            get {
                return this.zusatzbezeichnungField;
            }
            set {
                this.zusatzbezeichnungField = value;
            }
        }
        
        public int soll {
            get {
                return this.sollField.GetValueOrDefault();
            }
            set {
                this.sollField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sollSpecified {
            get {
                return this.sollField.HasValue;
            }
            set {
                if (value == false) {
                    this.sollField = null;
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
        
        public zeitraumType entnahmeZeitraum {
            get {
                return this.entnahmeZeitraumField;
            }
            set {
                this.entnahmeZeitraumField = value;
            }
        }
        
        public zeitraumType anlieferZeitraum {
            get {
                return this.anlieferZeitraumField;
            }
            set {
                this.anlieferZeitraumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("schwerpunkt", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> schwerpunkte {
            get {
                return this.schwerpunkteField;
            }
            set {
                this.schwerpunkteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("betrieb", IsNullable=false)]
        public System.Collections.Generic.List<betriebPPType> betriebe {
            get {
                return this.betriebeField;
            }
            set {
                this.betriebeField = value;
            }
        }
        
        public laborDatenType laborDaten {
            get {
                return this.laborDatenField;
            }
            set {
                this.laborDatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("name", IsNullable=false)]
        public System.Collections.Generic.List<string> ueberwacher {
            get {
                return this.ueberwacherField;
            }
            set {
                this.ueberwacherField = value;
            }
        }
        
        public string deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        public bool meine {
            get {
                return this.meineField.GetValueOrDefault();
            }
            set {
                this.meineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool meineSpecified {
            get {
                return this.meineField.HasValue;
            }
            set {
                if (value == false) {
                    this.meineField = null;
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class kennungPlanType {
        
        private string extNrField;
        
        private string intNrField;
        
        private string projektNrField;
        
        private string projektBezField;
        
        public string extNr {
            get {
                return this.extNrField;
            }
            set {
                this.extNrField = value;
            }
        }
        
        public string intNr {
            get {
                return this.intNrField;
            }
            set {
                this.intNrField = value;
            }
        }
        
        public string projektNr {
            get {
                return this.projektNrField;
            }
            set {
                this.projektNrField = value;
            }
        }
        
        public string projektBez {
            get {
                return this.projektBezField;
            }
            set {
                this.projektBezField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class zeitraumType {
        
        private System.Nullable<System.DateTime> datumVonField;
        
        private System.Nullable<System.DateTime> datumBisField;
        
        public System.DateTime datumVon {
            get {
                return this.datumVonField.GetValueOrDefault();
            }
            set {
                this.datumVonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumVonSpecified {
            get {
                return this.datumVonField.HasValue;
            }
            set {
                if (value == false) {
                    this.datumVonField = null;
                }
            }
        }
        
        public System.DateTime datumBis {
            get {
                return this.datumBisField.GetValueOrDefault();
            }
            set {
                this.datumBisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumBisSpecified {
            get {
                return this.datumBisField.HasValue;
            }
            set {
                if (value == false) {
                    this.datumBisField = null;
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betriebPPType {
        
        private string idField;
        
        private string codeField;
        
        private string bezField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string bez {
            get {
                return this.bezField;
            }
            set {
                this.bezField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class laborDatenType {
        
        private laborPPType laborField;
        
        private katalogXTType anlieferortField;
        
        private string azgzField;
        
        private string bearbeiterField;
        
        private laborPPType untersuchendesLaborField;
        
        public laborPPType labor {
            get {
                return this.laborField;
            }
            set {
                this.laborField = value;
            }
        }
        
        public katalogXTType anlieferort {
            get {
                return this.anlieferortField;
            }
            set {
                this.anlieferortField = value;
            }
        }
        
        public string azgz {
            get {
                return this.azgzField;
            }
            set {
                this.azgzField = value;
            }
        }
        
        public string bearbeiter {
            get {
                return this.bearbeiterField;
            }
            set {
                this.bearbeiterField = value;
            }
        }
        
        public laborPPType untersuchendesLabor {
            get {
                return this.untersuchendesLaborField;
            }
            set {
                this.untersuchendesLaborField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class laborPPType {
        
        private string advKennungField;
        
        private string bezField;
        
        public string advKennung {
            get {
                return this.advKennungField;
            }
            set {
                this.advKennungField = value;
            }
        }
        
        public string bez {
            get {
                return this.bezField;
            }
            set {
                this.bezField = value;
            }
        }
    }
}
