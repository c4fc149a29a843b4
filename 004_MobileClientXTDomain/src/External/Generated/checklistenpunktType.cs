namespace MobileClientXT.Domain.External.Generated {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class checklistenpunktType {
        
        private int sidField;

        private string bezeichnungField;

        private System.Nullable<int> kontrollpunkt_sidField;

        private string skzField;

        private int tv_lvlField;

        private int tv_ownField;

        private string tv_codeField;

        private int tv_posField;

        private checklistenpunktTypeWerteingabe werteingabeField;

        private checklistenpunktTypeCheckspalten checkspaltenField;

        private System.Collections.Generic.List<checklistenpunktTypeSpalte> weitereSpaltenField;

        private string beschreibungField;

        private System.Nullable<bool> deletedField;

        private System.Nullable<System.DateTime> erstellt_amField;

        private System.Nullable<System.DateTime> geaendert_amField;

        public checklistenpunktType() {
            this.weitereSpaltenField = new System.Collections.Generic.List<checklistenpunktTypeSpalte>();
        }

        public int sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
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
        
        public int kontrollpunkt_sid {
            get {
                if ((this.kontrollpunkt_sidField.HasValue == true)) {
                    return this.kontrollpunkt_sidField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.kontrollpunkt_sidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kontrollpunkt_sidSpecified {
            get {
                return this.kontrollpunkt_sidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.kontrollpunkt_sidField = null;
                }
            }
        }
        
        public string skz {
            get {
                return this.skzField;
            }
            set {
                this.skzField = value;
            }
        }
        
        public int tv_lvl {
            get {
                return this.tv_lvlField;
            }
            set {
                this.tv_lvlField = value;
            }
        }
        
        public int tv_own {
            get {
                return this.tv_ownField;
            }
            set {
                this.tv_ownField = value;
            }
        }
        
        public string tv_code {
            get {
                return this.tv_codeField;
            }
            set {
                this.tv_codeField = value;
            }
        }
        
        public int tv_pos {
            get {
                return this.tv_posField;
            }
            set {
                this.tv_posField = value;
            }
        }
        
        public checklistenpunktTypeWerteingabe werteingabe {
            get {
                return this.werteingabeField;
            }
            set {
                this.werteingabeField = value;
            }
        }
        
        public checklistenpunktTypeCheckspalten checkspalten {
            get {
                return this.checkspaltenField;
            }
            set {
                this.checkspaltenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("spalte", IsNullable=false)]
        public System.Collections.Generic.List<checklistenpunktTypeSpalte> weitereSpalten {
            get {
                return this.weitereSpaltenField;
            }
            set {
                this.weitereSpaltenField = value;
            }
        }
        
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
        
        public bool deleted {
            get {
                if ((this.deletedField.HasValue == true)) {
                    return this.deletedField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.deletedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deletedSpecified {
            get {
                return this.deletedField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.deletedField = null;
                }
            }
        }
        
        public System.DateTime erstellt_am {
            get {
                if ((this.erstellt_amField.HasValue == true)) {
                    return this.erstellt_amField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.erstellt_amField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool erstellt_amSpecified {
            get {
                return this.erstellt_amField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.erstellt_amField = null;
                }
            }
        }
        
        public System.DateTime geaendert_am {
            get {
                if ((this.geaendert_amField.HasValue == true)) {
                    return this.geaendert_amField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.geaendert_amField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool geaendert_amSpecified {
            get {
                return this.geaendert_amField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.geaendert_amField = null;
                }
            }
        }
    }
}
