#pragma warning disable 1591

namespace MobileClientXT.Domain.External.Generated {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Xml;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("checklisteDefinition", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class checklisteDefinitionType {
        
        private int sidField;
        
        private string bezeichnungField;
        
        private string codeField;

        private System.Collections.Generic.List<checkspalteType> checkspaltenField;

        private string gruppeField;

        private werteingabeType werteingabeField;

        private System.Collections.Generic.List<spalteType> weitereSpaltenField;

        private bool deletedField;

        private System.Nullable<System.DateTime> erstellt_amField;

        private System.Nullable<System.DateTime> geaendert_amField;

        private string initialSelectionConditionField;

        private System.Collections.Generic.List<checklistenpunktType> checklistenpunkteField;

        public checklisteDefinitionType() {
            this.checklistenpunkteField = new System.Collections.Generic.List<checklistenpunktType>();
            this.weitereSpaltenField = new System.Collections.Generic.List<spalteType>();
            this.checkspaltenField = new System.Collections.Generic.List<checkspalteType>();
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
        
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("checkspalte", IsNullable=false)]
        public System.Collections.Generic.List<checkspalteType> checkspalten {
            get {
                return this.checkspaltenField;
            }
            set {
                this.checkspaltenField = value;
            }
        }
        
        public string gruppe {
            get {
                return this.gruppeField;
            }
            set {
                this.gruppeField = value;
            }
        }
        
        public werteingabeType werteingabe {
            get {
                return this.werteingabeField;
            }
            set {
                this.werteingabeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("spalte", IsNullable=false)]
        public System.Collections.Generic.List<spalteType> weitereSpalten {
            get {
                return this.weitereSpaltenField;
            }
            set {
                this.weitereSpaltenField = value;
            }
        }
        
        public bool deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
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
        
        public string initialSelectionCondition {
            get {
                return this.initialSelectionConditionField;
            }
            set {
                this.initialSelectionConditionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("checklistenpunkt", IsNullable=false)]
        public System.Collections.Generic.List<checklistenpunktType> checklistenpunkte {
            get {
                return this.checklistenpunkteField;
            }
            set {
                this.checklistenpunkteField = value;
            }
        }
    }
}
#pragma warning restore 1591
