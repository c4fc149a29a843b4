namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class checklistenpunktTypeWerteingabe {
        private string fld_maskField;

        private System.Nullable<optionTypeType> fld_typeField;

        private System.Nullable<bool> aktiv_wertField;

        private string wert_labelField;

        private System.Nullable<int> wert_minField;

        private System.Nullable<long> wert_maxField;

        private checklistAnzeigeKatalogType katalogField;

        private System.Nullable<bool> match_anm_jnField;

        private string wertField;

        private string wert_memoField;

        public string fld_mask {
            get {
                return this.fld_maskField;
            }
            set {
                this.fld_maskField = value;
            }
        }
        
        public optionTypeType fld_type {
            get {
                if ((this.fld_typeField == null)) {
                    return optionTypeType.String;
                }
                else {
                    return this.fld_typeField.Value;
                }
            }
            set {
                this.fld_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fld_typeSpecified {
            get {
                return this.fld_typeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.fld_typeField = new System.Nullable<optionTypeType>();
                }
            }
        }
        
        public bool aktiv_wert {
            get {
                return this.aktiv_wertField.HasValue && this.aktiv_wertField.Value;
            }
            set {
                this.aktiv_wertField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool aktiv_wertSpecified {
            get {
                return this.aktiv_wertField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.aktiv_wertField = new System.Nullable<bool>();
                }
            }
        }
        
        public string wert_label {
            get {
                return this.wert_labelField;
            }
            set {
                this.wert_labelField = value;
            }
        }
        
        public int wert_min {
            get {
                if ((this.wert_minField == null)) {
                    return 0;
                }
                else {
                    return this.wert_minField.Value;
                }
            }
            set {
                this.wert_minField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool wert_minSpecified {
            get {
                return this.wert_minField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.wert_minField = new System.Nullable<int>();
                }
            }
        }
        
        public long wert_max {
            get {
                if ((this.wert_maxField == null)) {
                    return 0L;
                }
                else {
                    return this.wert_maxField.Value;
                }
            }
            set {
                this.wert_maxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool wert_maxSpecified {
            get {
                return this.wert_maxField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.wert_maxField = new System.Nullable<long>();
                }
            }
        }
        
        public checklistAnzeigeKatalogType katalog {
            get {
                return this.katalogField;
            }
            set {
                this.katalogField = value;
            }
        }
        
        public bool match_anm_jn {
            get {
                return this.match_anm_jnField.HasValue && this.match_anm_jnField.Value;
            }
            set {
                this.match_anm_jnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool match_anm_jnSpecified {
            get {
                return this.match_anm_jnField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.match_anm_jnField = new System.Nullable<bool>();
                }
            }
        }
        
        public string wert {
            get {
                return this.wertField;
            }
            set {
                this.wertField = value;
            }
        }
        
        public string wert_memo {
            get {
                return this.wert_memoField;
            }
            set {
                this.wert_memoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class checklistAnzeigeKatalogType {
        private string anzeigeFeldSpalte1Field;

        private string anzeigeFeldSpalte2Field;

        private string idFeldField;

        private string valueFeldField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string anzeigeFeldSpalte1 {
            get {
                return this.anzeigeFeldSpalte1Field;
            }
            set {
                this.anzeigeFeldSpalte1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string anzeigeFeldSpalte2 {
            get {
                return this.anzeigeFeldSpalte2Field;
            }
            set {
                this.anzeigeFeldSpalte2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string idFeld {
            get {
                return this.idFeldField;
            }
            set {
                this.idFeldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string valueFeld {
            get {
                return this.valueFeldField;
            }
            set {
                this.valueFeldField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class checklistenpunktTypeCheckspalten {
        private System.Nullable<int> aktiv_jnField;

        private System.Nullable<int> wert_jnField;

        private System.Nullable<int> beanst_bei_jnField;

        private System.Nullable<int> ausw_pflichtField;

        private System.Nullable<int> eing_pflichtField;

        private string aktiv_jaField;

        private string aktiv_neinField;

        private System.Nullable<bool> exklusivField;

        private System.Nullable<int> ktrpkt_bei_jnField;

        private System.Nullable<int> entfaellt_beiField;

        public int aktiv_jn {
            get {
                if ((this.aktiv_jnField == null)) {
                    return 0;
                }
                else {
                    return this.aktiv_jnField.Value;
                }
            }
            set {
                this.aktiv_jnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool aktiv_jnSpecified {
            get {
                return this.aktiv_jnField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.aktiv_jnField = new System.Nullable<int>();
                }
            }
        }
        
        public int wert_jn {
            get {
                if ((this.wert_jnField == null)) {
                    return 0;
                }
                else {
                    return this.wert_jnField.Value;
                }
            }
            set {
                this.wert_jnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool wert_jnSpecified {
            get {
                return this.wert_jnField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.wert_jnField = new System.Nullable<int>();
                }
            }
        }
        
        public int beanst_bei_jn {
            get {
                if ((this.beanst_bei_jnField == null)) {
                    return 0;
                }
                else {
                    return this.beanst_bei_jnField.Value;
                }
            }
            set {
                this.beanst_bei_jnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool beanst_bei_jnSpecified {
            get {
                return this.beanst_bei_jnField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.beanst_bei_jnField = new System.Nullable<int>();
                }
            }
        }
        
        public int ausw_pflicht {
            get {
                if ((this.ausw_pflichtField == null)) {
                    return 0;
                }
                else {
                    return this.ausw_pflichtField.Value;
                }
            }
            set {
                this.ausw_pflichtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ausw_pflichtSpecified {
            get {
                return this.ausw_pflichtField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.ausw_pflichtField = new System.Nullable<int>();
                }
            }
        }
        
        public int eing_pflicht {
            get {
                if ((this.eing_pflichtField == null)) {
                    return 0;
                }
                else {
                    return this.eing_pflichtField.Value;
                }
            }
            set {
                this.eing_pflichtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eing_pflichtSpecified {
            get {
                return this.eing_pflichtField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.eing_pflichtField = new System.Nullable<int>();
                }
            }
        }
        
        public string aktiv_ja {
            get {
                return this.aktiv_jaField;
            }
            set {
                this.aktiv_jaField = value;
            }
        }
        
        public string aktiv_nein {
            get {
                return this.aktiv_neinField;
            }
            set {
                this.aktiv_neinField = value;
            }
        }
        
        public bool exklusiv {
            get {
                return this.exklusivField.HasValue && this.exklusivField.Value;
            }
            set {
                this.exklusivField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool exklusivSpecified {
            get {
                return this.exklusivField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.exklusivField = new System.Nullable<bool>();
                }
            }
        }
        
        public int ktrpkt_bei_jn {
            get {
                if ((this.ktrpkt_bei_jnField == null)) {
                    return 0;
                }
                else {
                    return this.ktrpkt_bei_jnField.Value;
                }
            }
            set {
                this.ktrpkt_bei_jnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ktrpkt_bei_jnSpecified {
            get {
                return this.ktrpkt_bei_jnField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.ktrpkt_bei_jnField = new System.Nullable<int>();
                }
            }
        }
        
        public int entfaellt_bei {
            get {
                if ((this.entfaellt_beiField == null)) {
                    return 0;
                }
                else {
                    return this.entfaellt_beiField.Value;
                }
            }
            set {
                this.entfaellt_beiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool entfaellt_beiSpecified {
            get {
                return this.entfaellt_beiField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.entfaellt_beiField = new System.Nullable<int>();
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class checklistenpunktTypeSpalte {
        private string identifierField;

        private bool valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public bool Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
