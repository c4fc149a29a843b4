namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(rechtsnormVerstossEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(rechtsnormVerweisEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(topTenEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(advEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assistentHierarchieEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assistentAbteilungEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(untersuchungsauftragEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(kontrollartEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(risikoklassenEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(risikobeurteilungEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(checklisteEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(massnahmeEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(textelementEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(textbausteinEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(verstossEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(gemeindeEintragType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mitAdresseEintragType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintrag", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class basisEintragType {
        
        private string idField;
        
        private string nameField;
        
        private string name_kurzField;
        
        private string codeField;
        
        private int sidField;
        
        private bool deletedField;
        
        private System.DateTime erstellt_amField;
        
        private System.DateTime geaendert_amField;
        
        private System.Nullable<int> lfdnrField;
        
        private string beschreibungField;
        
        private System.Nullable<bool> auswahlField;
        
        private string parentIdField;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string name_kurz {
            get {
                return this.name_kurzField;
            }
            set {
                this.name_kurzField = value;
            }
        }
        
        /// <remarks/>
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public int sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
            }
        }
        
        /// <remarks/>
        public bool deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime erstellt_am {
            get {
                return this.erstellt_amField;
            }
            set {
                this.erstellt_amField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime geaendert_am {
            get {
                return this.geaendert_amField;
            }
            set {
                this.geaendert_amField = value;
            }
        }
        
        /// <remarks/>
        public int lfdnr {
            get {
                if ((this.lfdnrField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.lfdnrField.Value;
                }
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lfdnrSpecified {
            get {
                return this.lfdnrField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lfdnrField = null;
                }
            }
        }
        
        /// <remarks/>
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
        
        /// <remarks/>
        public bool auswahl {
            get {
                if ((this.auswahlField.HasValue == false)) {
                    return false;
                }
                else {
                    return this.auswahlField.Value;
                }
            }
            set {
                this.auswahlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool auswahlSpecified {
            get {
                return this.auswahlField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.auswahlField = null;
                }
            }
        }
        
        /// <remarks/>
        public string parentId {
            get {
                return this.parentIdField;
            }
            set {
                this.parentIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragRechtsnormVerstoss", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class rechtsnormVerstossEintragType : basisEintragType {
        
        private long a010804_sidField;
        
        private string rn_text_keyField;
        
        /// <remarks/>
        public long a010804_sid {
            get {
                return this.a010804_sidField;
            }
            set {
                this.a010804_sidField = value;
            }
        }
        
        /// <remarks/>
        public string rn_text_key {
            get {
                return this.rn_text_keyField;
            }
            set {
                this.rn_text_keyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragRechtsnormVerweis", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class rechtsnormVerweisEintragType : basisEintragType {
        
        private string kopf_idField;
        
        private string sourceField;
        
        private string destField;
        
        /// <remarks/>
        public string kopf_id {
            get {
                return this.kopf_idField;
            }
            set {
                this.kopf_idField = value;
            }
        }
        
        /// <remarks/>
        public string source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public string dest {
            get {
                return this.destField;
            }
            set {
                this.destField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragTopTen", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class topTenEintragType : basisEintragType {
        
        private System.Nullable<long> kontrollpunktSidField;
        
        private System.Nullable<long> abteilungSidField;
        
        private System.Nullable<int> anzField;
        
        /// <remarks/>
        public long kontrollpunktSid {
            get {
                if ((this.kontrollpunktSidField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.kontrollpunktSidField.Value;
                }
            }
            set {
                this.kontrollpunktSidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kontrollpunktSidSpecified {
            get {
                return this.kontrollpunktSidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.kontrollpunktSidField = null;
                }
            }
        }
        
        /// <remarks/>
        public long abteilungSid {
            get {
                if ((this.abteilungSidField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.abteilungSidField.Value;
                }
            }
            set {
                this.abteilungSidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool abteilungSidSpecified {
            get {
                return this.abteilungSidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.abteilungSidField = null;
                }
            }
        }
        
        /// <remarks/>
        public int anz {
            get {
                if ((this.anzField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.anzField.Value;
                }
            }
            set {
                this.anzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzSpecified {
            get {
                return this.anzField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.anzField = null;
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragAdv", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class advEintragType : basisEintragType {
        
        private string advCodeField;
        
        /// <remarks/>
        public string advCode {
            get {
                return this.advCodeField;
            }
            set {
                this.advCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragAssistentHierarchie", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class assistentHierarchieEintragType : basisEintragType {
        
        private System.Nullable<long> parentSidField;
        
        private System.Nullable<long> abteilungSidField;
        
        private System.Collections.Generic.List<long> kontrollpunkteField;
        
        public assistentHierarchieEintragType() {
            this.kontrollpunkteField = new System.Collections.Generic.List<long>();
        }
        
        /// <remarks/>
        public long parentSid {
            get {
                if ((this.parentSidField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.parentSidField.Value;
                }
            }
            set {
                this.parentSidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool parentSidSpecified {
            get {
                return this.parentSidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.parentSidField = null;
                }
            }
        }
        
        /// <remarks/>
        public long abteilungSid {
            get {
                if ((this.abteilungSidField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.abteilungSidField.Value;
                }
            }
            set {
                this.abteilungSidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool abteilungSidSpecified {
            get {
                return this.abteilungSidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.abteilungSidField = null;
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("kontrollpunkt", IsNullable=false)]
        public System.Collections.Generic.List<long> kontrollpunkte {
            get {
                return this.kontrollpunkteField;
            }
            set {
                this.kontrollpunkteField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragAssistentAbteilung", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class assistentAbteilungEintragType : basisEintragType {
        
        private System.Collections.Generic.List<long> abteilungenField;
        
        public assistentAbteilungEintragType() {
            this.abteilungenField = new System.Collections.Generic.List<long>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("abteilung", IsNullable=false)]
        public System.Collections.Generic.List<long> abteilungen {
            get {
                return this.abteilungenField;
            }
            set {
                this.abteilungenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragUntersuchungsauftrag", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class untersuchungsauftragEintragType : basisEintragType {
        
        private System.Nullable<long> masseinheitSidField;
        
        private System.Nullable<long> bezugsmasseinheitSidField;
        
        private System.Collections.Generic.List<uProfil> profileField;
        
        private untersuchungsauftragEintragTypeLabor laborField;
        
        public untersuchungsauftragEintragType() {
            this.profileField = new System.Collections.Generic.List<uProfil>();
        }
        
        /// <remarks/>
        public long masseinheitSid {
            get {
                if ((this.masseinheitSidField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.masseinheitSidField.Value;
                }
            }
            set {
                this.masseinheitSidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool masseinheitSidSpecified {
            get {
                return this.masseinheitSidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.masseinheitSidField = null;
                }
            }
        }
        
        /// <remarks/>
        public long bezugsmasseinheitSid {
            get {
                if ((this.bezugsmasseinheitSidField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.bezugsmasseinheitSidField.Value;
                }
            }
            set {
                this.bezugsmasseinheitSidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bezugsmasseinheitSidSpecified {
            get {
                return this.bezugsmasseinheitSidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.bezugsmasseinheitSidField = null;
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("profil", IsNullable=false)]
        public System.Collections.Generic.List<uProfil> profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }
        
        /// <remarks/>
        public untersuchungsauftragEintragTypeLabor labor {
            get {
                return this.laborField;
            }
            set {
                this.laborField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class uProfil {
        
        private System.Nullable<bool> multiMethodeField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool multiMethode {
            get {
                if ((this.multiMethodeField.HasValue == false)) {
                    return false;
                }
                else {
                    return this.multiMethodeField.Value;
                }
            }
            set {
                this.multiMethodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool multiMethodeSpecified {
            get {
                return this.multiMethodeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.multiMethodeField = null;
                }
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class untersuchungsauftragEintragTypeLabor {
        
        private string bezField;
        
        private string advCodeField;
        
        /// <remarks/>
        public string bez {
            get {
                return this.bezField;
            }
            set {
                this.bezField = value;
            }
        }
        
        /// <remarks/>
        public string advCode {
            get {
                return this.advCodeField;
            }
            set {
                this.advCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragKontrollart", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class kontrollartEintragType : basisEintragType {
        
        private System.Nullable<bool> fristrelevantField;
        
        private string prozesscodeField;
        
        /// <remarks/>
        public bool fristrelevant {
            get {
                if ((this.fristrelevantField.HasValue == false)) {
                    return false;
                }
                else {
                    return this.fristrelevantField.Value;
                }
            }
            set {
                this.fristrelevantField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fristrelevantSpecified {
            get {
                return this.fristrelevantField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.fristrelevantField = null;
                }
            }
        }
        
        /// <remarks/>
        public string prozesscode {
            get {
                return this.prozesscodeField;
            }
            set {
                this.prozesscodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragRisikoklasse", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class risikoklassenEintragType : basisEintragType {
        
        private zeitraumInXTType fristField;
        
        private System.Nullable<double> bisField;
        
        private System.Nullable<long> risikobeurteilungSidField;
        
        private System.Nullable<risikoKlassenArtType> artField;
        
        /// <remarks/>
        public zeitraumInXTType frist {
            get {
                return this.fristField;
            }
            set {
                this.fristField = value;
            }
        }
        
        /// <remarks/>
        public double bis {
            get {
                if ((this.bisField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.bisField.Value;
                }
            }
            set {
                this.bisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bisSpecified {
            get {
                return this.bisField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.bisField = null;
                }
            }
        }
        
        /// <remarks/>
        public long risikobeurteilungSid {
            get {
                if ((this.risikobeurteilungSidField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.risikobeurteilungSidField.Value;
                }
            }
            set {
                this.risikobeurteilungSidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikobeurteilungSidSpecified {
            get {
                return this.risikobeurteilungSidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.risikobeurteilungSidField = null;
                }
            }
        }
        
        /// <remarks/>
        public risikoKlassenArtType art {
            get {
                if ((this.artField.HasValue == false)) {
                    return risikoKlassenArtType.Klasse;
                }
                else {
                    return this.artField.Value;
                }
            }
            set {
                this.artField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool artSpecified {
            get {
                return this.artField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.artField = null;
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragRisikobeurteilung", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class risikobeurteilungEintragType : basisEintragType {
        
        private System.Nullable<long> checklisteSidField;
        
        /// <remarks/>
        public long checklisteSid {
            get {
                if ((this.checklisteSidField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.checklisteSidField.Value;
                }
            }
            set {
                this.checklisteSidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool checklisteSidSpecified {
            get {
                return this.checklisteSidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.checklisteSidField = null;
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragCheckliste", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class checklisteEintragType : basisEintragType {
        
        private string definitionField;
        
        /// <remarks/>
        public string definition {
            get {
                return this.definitionField;
            }
            set {
                this.definitionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragMassnahme", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class massnahmeEintragType : basisEintragType {
        
        private System.Nullable<int> schweregradField;
        
        private System.Nullable<bool> verwarngeldField;
        
        private System.Nullable<bool> formellField;
        
        /// <remarks/>
        public int schweregrad {
            get {
                if ((this.schweregradField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.schweregradField.Value;
                }
            }
            set {
                this.schweregradField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool schweregradSpecified {
            get {
                return this.schweregradField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.schweregradField = null;
                }
            }
        }
        
        /// <remarks/>
        public bool verwarngeld {
            get {
                if ((this.verwarngeldField.HasValue == false)) {
                    return false;
                }
                else {
                    return this.verwarngeldField.Value;
                }
            }
            set {
                this.verwarngeldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verwarngeldSpecified {
            get {
                return this.verwarngeldField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.verwarngeldField = null;
                }
            }
        }
        
        /// <remarks/>
        public bool formell {
            get {
                if ((this.formellField.HasValue == false)) {
                    return false;
                }
                else {
                    return this.formellField.Value;
                }
            }
            set {
                this.formellField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool formellSpecified {
            get {
                return this.formellField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.formellField = null;
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragTextelement", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class textelementEintragType : basisEintragType {
        
        private string inhaltField;
        
        /// <remarks/>
        public string inhalt {
            get {
                return this.inhaltField;
            }
            set {
                this.inhaltField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragTextbaustein", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class textbausteinEintragType : basisEintragType {
        
        private string inhaltField;
        
        /// <remarks/>
        public string inhalt {
            get {
                return this.inhaltField;
            }
            set {
                this.inhaltField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragVerstoss", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class verstossEintragType : basisEintragType {
        
        private string verstossTextField;
        
        private string behebungsTextField;
        
        private string fundstelleField;
        
        private string gesetzField;
        
        private System.Nullable<optionHervorhebungType> hervorhebungField;
        
        private System.Nullable<bool> kennzeichnungskontrolleField;
        
        private System.Nullable<bool> defaultKennzeichnungskontrolleField;
        
        private string negativanforderungField;
        
        /// <remarks/>
        public string verstossText {
            get {
                return this.verstossTextField;
            }
            set {
                this.verstossTextField = value;
            }
        }
        
        /// <remarks/>
        public string behebungsText {
            get {
                return this.behebungsTextField;
            }
            set {
                this.behebungsTextField = value;
            }
        }
        
        /// <remarks/>
        public string fundstelle {
            get {
                return this.fundstelleField;
            }
            set {
                this.fundstelleField = value;
            }
        }
        
        /// <remarks/>
        public string gesetz {
            get {
                return this.gesetzField;
            }
            set {
                this.gesetzField = value;
            }
        }
        
        /// <remarks/>
        public optionHervorhebungType hervorhebung {
            get {
                if ((this.hervorhebungField.HasValue == false)) {
                    return optionHervorhebungType.Item1;
                }
                else {
                    return this.hervorhebungField.Value;
                }
            }
            set {
                this.hervorhebungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hervorhebungSpecified {
            get {
                return this.hervorhebungField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hervorhebungField = null;
                }
            }
        }
        
        /// <remarks/>
        public bool kennzeichnungskontrolle {
            get {
                if ((this.kennzeichnungskontrolleField.HasValue == false)) {
                    return false;
                }
                else {
                    return this.kennzeichnungskontrolleField.Value;
                }
            }
            set {
                this.kennzeichnungskontrolleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kennzeichnungskontrolleSpecified {
            get {
                return this.kennzeichnungskontrolleField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.kennzeichnungskontrolleField = null;
                }
            }
        }
        
        /// <remarks/>
        public bool defaultKennzeichnungskontrolle {
            get {
                if ((this.defaultKennzeichnungskontrolleField.HasValue == false)) {
                    return false;
                }
                else {
                    return this.defaultKennzeichnungskontrolleField.Value;
                }
            }
            set {
                this.defaultKennzeichnungskontrolleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defaultKennzeichnungskontrolleSpecified {
            get {
                return this.defaultKennzeichnungskontrolleField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.defaultKennzeichnungskontrolleField = null;
                }
            }
        }
        
        /// <remarks/>
        public string negativanforderung {
            get {
                return this.negativanforderungField;
            }
            set {
                this.negativanforderungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragGemeinde", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class gemeindeEintragType : basisEintragType {
        
        private string gkz8Field;
        
        /// <remarks/>
        public string gkz8 {
            get {
                return this.gkz8Field;
            }
            set {
                this.gkz8Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragMitAdresse", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class mitAdresseEintragType : basisEintragType {
        
        private string betriebsCodeField;
        
        private string strasseField;
        
        private string hausnummerField;
        
        private string plzField;
        
        private string ortField;
        
        private string ortsteilField;
        
        private string landField;
        
        private string betriebsSchluesselField;
        
        private string emailField;
        
        /// <remarks/>
        public string betriebsCode {
            get {
                return this.betriebsCodeField;
            }
            set {
                this.betriebsCodeField = value;
            }
        }
        
        /// <remarks/>
        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
            }
        }
        
        /// <remarks/>
        public string hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
            }
        }
        
        /// <remarks/>
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        /// <remarks/>
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        /// <remarks/>
        public string ortsteil {
            get {
                return this.ortsteilField;
            }
            set {
                this.ortsteilField = value;
            }
        }
        
        /// <remarks/>
        public string land {
            get {
                return this.landField;
            }
            set {
                this.landField = value;
            }
        }
        
        /// <remarks/>
        public string betriebsSchluessel {
            get {
                return this.betriebsSchluesselField;
            }
            set {
                this.betriebsSchluesselField = value;
            }
        }
        
        /// <remarks/>
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("eintragBetriebsfavorit", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class betriebsfavoritEintragType {

        private string idField;

        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
