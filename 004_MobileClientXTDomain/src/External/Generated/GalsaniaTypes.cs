#pragma warning disable 1591

namespace MobileClientXT.Domain.External.Generated {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class gtinErrorType {
        
        private string typeField;
        
        private string sourceField;
        
        private string errorField;
        
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        public string error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("pluginsInstance", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public partial class pluginsType {
        
        private string idField;
        
        private string idPluginField;
        
        private string dateinameField;
        
        private string hashField;
        
        private byte[] filecontentField;
        
        private System.Nullable<int> resourcetypeField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string idPlugin {
            get {
                return this.idPluginField;
            }
            set {
                this.idPluginField = value;
            }
        }
        
        public string dateiname {
            get {
                return this.dateinameField;
            }
            set {
                this.dateinameField = value;
            }
        }
        
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] filecontent {
            get {
                return this.filecontentField;
            }
            set {
                this.filecontentField = value;
            }
        }
        
        public int resourcetype {
            get {
                if ((this.resourcetypeField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.resourcetypeField.Value;
                }
            }
            set {
                this.resourcetypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resourcetypeSpecified {
            get {
                return this.resourcetypeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.resourcetypeField = default(System.Nullable<int>);
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("rechtsnormKopf", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public partial class katalogRechtsnormKopfType {
        
        private string idField;
        
        private string schluesselField;
        
        private string versionField;
        
        private System.Nullable<int> norm_typField;
        
        private string bezField;
        
        private string kurzbField;
        
        private string keyField;
        
        private string parent_keyField;
        
        private System.Nullable<int> lfd_nrField;
        
        private string abk_amtlichField;
        
        private string abk_ueblichField;
        
        private System.Nullable<System.DateTime> gueltig_vonField;
        
        private System.Nullable<System.DateTime> gueltig_bisField;
        
        private System.Nullable<bool> deletedField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string schluessel {
            get {
                return this.schluesselField;
            }
            set {
                this.schluesselField = value;
            }
        }
        
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public int norm_typ {
            get {
                if ((this.norm_typField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.norm_typField.Value;
                }
            }
            set {
                this.norm_typField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool norm_typSpecified {
            get {
                return this.norm_typField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.norm_typField = default(System.Nullable<int>);
                }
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
        
        public string kurzb {
            get {
                return this.kurzbField;
            }
            set {
                this.kurzbField = value;
            }
        }
        
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        public string parent_key {
            get {
                return this.parent_keyField;
            }
            set {
                this.parent_keyField = value;
            }
        }
        
        public int lfd_nr {
            get {
                if ((this.lfd_nrField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.lfd_nrField.Value;
                }
            }
            set {
                this.lfd_nrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lfd_nrSpecified {
            get {
                return this.lfd_nrField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lfd_nrField = default(System.Nullable<int>);
                }
            }
        }
        
        public string abk_amtlich {
            get {
                return this.abk_amtlichField;
            }
            set {
                this.abk_amtlichField = value;
            }
        }
        
        public string abk_ueblich {
            get {
                return this.abk_ueblichField;
            }
            set {
                this.abk_ueblichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime gueltig_von {
            get {
                if ((this.gueltig_vonField.HasValue == false)) {
                    return default(System.DateTime);
                }
                else {
                    return this.gueltig_vonField.Value;
                }
            }
            set {
                this.gueltig_vonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gueltig_vonSpecified {
            get {
                return this.gueltig_vonField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gueltig_vonField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime gueltig_bis {
            get {
                if ((this.gueltig_bisField.HasValue == false)) {
                    return default(System.DateTime);
                }
                else {
                    return this.gueltig_bisField.Value;
                }
            }
            set {
                this.gueltig_bisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gueltig_bisSpecified {
            get {
                return this.gueltig_bisField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gueltig_bisField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        public bool deleted {
            get {
                return ((this.deletedField.HasValue && this.deletedField.Value));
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
                    this.deletedField = default(System.Nullable<bool>);
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("rechtsnormTexte", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public partial class katalogRechtsnormTexteType {
        
        private string idField;
        
        private string bezField;
        
        private string kurzbField;
        
        private string kopf_idField;
        
        private string text_typField;
        
        private string text_nummerField;
        
        private string keyField;
        
        private string parent_keyField;
        
        private System.Nullable<int> lfd_nrField;
        
        private string content_htmlField;
        
        private string content_textField;
        
        private System.Nullable<bool> is_sanktionField;
        
        private System.Nullable<bool> deletedField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public string kurzb {
            get {
                return this.kurzbField;
            }
            set {
                this.kurzbField = value;
            }
        }
        
        public string kopf_id {
            get {
                return this.kopf_idField;
            }
            set {
                this.kopf_idField = value;
            }
        }
        
        public string text_typ {
            get {
                return this.text_typField;
            }
            set {
                this.text_typField = value;
            }
        }
        
        public string text_nummer {
            get {
                return this.text_nummerField;
            }
            set {
                this.text_nummerField = value;
            }
        }
        
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        public string parent_key {
            get {
                return this.parent_keyField;
            }
            set {
                this.parent_keyField = value;
            }
        }
        
        public int lfd_nr {
            get {
                if ((this.lfd_nrField.HasValue == false)) {
                    return 0;
                }
                else {
                    return this.lfd_nrField.Value;
                }
            }
            set {
                this.lfd_nrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lfd_nrSpecified {
            get {
                return this.lfd_nrField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lfd_nrField = default(System.Nullable<int>);
                }
            }
        }
        
        public string content_html {
            get {
                return this.content_htmlField;
            }
            set {
                this.content_htmlField = value;
            }
        }
        
        public string content_text {
            get {
                return this.content_textField;
            }
            set {
                this.content_textField = value;
            }
        }
        
        public bool is_sanktion {
            get {
                return ((this.is_sanktionField.HasValue && this.is_sanktionField.Value));
            }
            set {
                this.is_sanktionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool is_sanktionSpecified {
            get {
                return this.is_sanktionField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.is_sanktionField = default(System.Nullable<bool>);
                }
            }
        }
        
        public bool deleted {
            get {
                return ((this.deletedField.HasValue && this.deletedField.Value));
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
                    this.deletedField = default(System.Nullable<bool>);
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("BetriebDummy2", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public partial class betriebResponseType {
        
        private metaType metaField;
        
        private System.Collections.Generic.List<betriebType> dataField;
        
        public betriebResponseType() {
            this.dataField = new System.Collections.Generic.List<betriebType>();
        }
        
        public metaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("betrieb", IsNullable=false)]
        public System.Collections.Generic.List<betriebType> data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class metaType {
        
        private string entityIDField;
        
        private string descriptionField;
        
        private System.DateTime timestampField;
        
        private string versionField;
        
        private sourceType sourceField;
        
        private System.Collections.Generic.List<targetType> targetField;
        
        private string businessProcessCodeField;
        
        public metaType() {
            this.targetField = new System.Collections.Generic.List<targetType>();
        }
        
        public string entityID {
            get {
                return this.entityIDField;
            }
            set {
                this.entityIDField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public System.DateTime timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
        
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public sourceType source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("target")]
        public System.Collections.Generic.List<targetType> target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
        
        public string businessProcessCode {
            get {
                return this.businessProcessCodeField;
            }
            set {
                this.businessProcessCodeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class sourceType {
        
        private systemType systemField;
        
        private actorType senderField;
        
        public systemType system {
            get {
                return this.systemField;
            }
            set {
                this.systemField = value;
            }
        }
        
        public actorType sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class systemType {
        
        private systemCodeType codeField;
        
        private string versionField;
        
        public systemCodeType code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class systemCodeType {
        
        private string identifierField;
        
        private string valueField;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class actorType {
        
        private systemCodeType codeField;
        
        private string referenceField;
        
        public systemCodeType code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class targetType {
        
        private systemType systemField;
        
        private actorType receiverField;
        
        public systemType system {
            get {
                return this.systemField;
            }
            set {
                this.systemField = value;
            }
        }
        
        public actorType receiver {
            get {
                return this.receiverField;
            }
            set {
                this.receiverField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("KatalogDummy1", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public partial class katalogAustauschType {
        
        private katalogMetaType metaField;
        
        private katalogDataType dataField;
        
        public katalogMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public katalogDataType data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class katalogMetaType {
        
        private string nameField;
        
        private string aliasField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class katalogDataType {
        
        private System.Collections.Generic.List<object> itemsField;
        
        public katalogDataType() {
            this.itemsField = new System.Collections.Generic.List<object>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("eintrag", typeof(basisEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragAdv", typeof(advEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragAssistentAbteilung", typeof(assistentAbteilungEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragAssistentHierarchie", typeof(assistentHierarchieEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragBetriebsfavorit", typeof(betriebsfavoritEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragCheckliste", typeof(checklisteEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragGemeinde", typeof(gemeindeEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragKontrollart", typeof(kontrollartEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragMassnahme", typeof(massnahmeEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragMitAdresse", typeof(mitAdresseEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragRechtsnormVerstoss", typeof(rechtsnormVerstossEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragRechtsnormVerweis", typeof(rechtsnormVerweisEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragRisikobeurteilung", typeof(risikobeurteilungEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragRisikoklasse", typeof(risikoklassenEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragTextbaustein", typeof(textbausteinEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragTextelement", typeof(textelementEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragTopTen", typeof(topTenEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragUntersuchungsauftrag", typeof(untersuchungsauftragEintragType))]
        [System.Xml.Serialization.XmlElementAttribute("eintragVerstoss", typeof(verstossEintragType))]
        public System.Collections.Generic.List<object> Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("ProbenahmeDummy1", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public partial class importDataRequestType {
        
        private taetigkeitMetaType metaField;
        
        private probenahmeDataType dataField;
        
        public taetigkeitMetaType meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
        
        public probenahmeDataType data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class taetigkeitMetaType {
        
        private string instanceIDField;
        
        private string betriebsbesuchIdField;
        
        private string captionField;
        
        private string establishmentIDField;
        
        private surveillantType surveillantField;
        
        private System.Collections.Generic.List<documentXTType> documentField;
        
        public taetigkeitMetaType() {
            this.documentField = new System.Collections.Generic.List<documentXTType>();
        }
        
        public string instanceID {
            get {
                return this.instanceIDField;
            }
            set {
                this.instanceIDField = value;
            }
        }
        
        public string betriebsbesuchId {
            get {
                return this.betriebsbesuchIdField;
            }
            set {
                this.betriebsbesuchIdField = value;
            }
        }
        
        public string caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        public string establishmentID {
            get {
                return this.establishmentIDField;
            }
            set {
                this.establishmentIDField = value;
            }
        }
        
        public surveillantType surveillant {
            get {
                return this.surveillantField;
            }
            set {
                this.surveillantField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("document")]
        public System.Collections.Generic.List<documentXTType> document {
            get {
                return this.documentField;
            }
            set {
                this.documentField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class surveillantType {
        
        private string galsaniaSIDField;
        
        private string titleField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string officialPositionField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string galsaniaSID {
            get {
                return this.galsaniaSIDField;
            }
            set {
                this.galsaniaSIDField = value;
            }
        }
        
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        public string officialPosition {
            get {
                return this.officialPositionField;
            }
            set {
                this.officialPositionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probenahmeDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probenahmeFMDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probenahmeHYGDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probenahmeNRKPDataType))]
    public partial class probenahmeBaseType {
        
        private ueberwachungsbehoerdeType ueberwachungsbehoerdeField;
        
        private probenahmeType probenahmeField;
        
        private betriebsartProbeType betriebsartField;
        
        private begleitpersonType verantwortlicherField;
        
        private gegenZweitProbeType gegenZweitProbeField;
        
        private System.Collections.Generic.List<katalogXTType> schwerpunkteField;
        
        private System.Collections.Generic.List<katalogType> anlagenField;
        
        private versandType versandField;
        
        private probenplanType probenplanField;
        
        private System.Collections.Generic.List<extendedPropertySetType> weitereProbenmerkmaleField;
        
        private string vorgangsidField;
        
        private System.Nullable<bool> herstellerInformiertField;
        
        public probenahmeBaseType() {
            this.weitereProbenmerkmaleField = new System.Collections.Generic.List<extendedPropertySetType>();
            this.anlagenField = new System.Collections.Generic.List<katalogType>();
            this.schwerpunkteField = new System.Collections.Generic.List<katalogXTType>();
        }
        
        public ueberwachungsbehoerdeType ueberwachungsbehoerde {
            get {
                return this.ueberwachungsbehoerdeField;
            }
            set {
                this.ueberwachungsbehoerdeField = value;
            }
        }
        
        public probenahmeType probenahme {
            get {
                return this.probenahmeField;
            }
            set {
                this.probenahmeField = value;
            }
        }
        
        public betriebsartProbeType betriebsart {
            get {
                return this.betriebsartField;
            }
            set {
                this.betriebsartField = value;
            }
        }
        
        public begleitpersonType verantwortlicher {
            get {
                return this.verantwortlicherField;
            }
            set {
                this.verantwortlicherField = value;
            }
        }
        
        public gegenZweitProbeType gegenZweitProbe {
            get {
                return this.gegenZweitProbeField;
            }
            set {
                this.gegenZweitProbeField = value;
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
        
        [System.Xml.Serialization.XmlArrayItemAttribute("anlage", IsNullable=false)]
        public System.Collections.Generic.List<katalogType> anlagen {
            get {
                return this.anlagenField;
            }
            set {
                this.anlagenField = value;
            }
        }
        
        public versandType versand {
            get {
                return this.versandField;
            }
            set {
                this.versandField = value;
            }
        }
        
        public probenplanType probenplan {
            get {
                return this.probenplanField;
            }
            set {
                this.probenplanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("extendedPropertySet", IsNullable=false)]
        public System.Collections.Generic.List<extendedPropertySetType> weitereProbenmerkmale {
            get {
                return this.weitereProbenmerkmaleField;
            }
            set {
                this.weitereProbenmerkmaleField = value;
            }
        }
        
        public string vorgangsid {
            get {
                return this.vorgangsidField;
            }
            set {
                this.vorgangsidField = value;
            }
        }
        
        public bool herstellerInformiert {
            get {
                return ((this.herstellerInformiertField.HasValue && this.herstellerInformiertField.Value));
            }
            set {
                this.herstellerInformiertField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool herstellerInformiertSpecified {
            get {
                return this.herstellerInformiertField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.herstellerInformiertField = default(System.Nullable<bool>);
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public partial class probenahmeDataType : probenahmeBaseType {
        
        private probendatenType probendatenField;
        
        private System.Collections.Generic.List<bezugsquelleType> bezugsquellenField;
        
        private probenmerkmaleType probenmerkmaleField;
        
        private System.Collections.Generic.List<katalogXTType> geplanteUntersuchungszieleField;
        
        public probenahmeDataType() {
            this.geplanteUntersuchungszieleField = new System.Collections.Generic.List<katalogXTType>();
            this.bezugsquellenField = new System.Collections.Generic.List<bezugsquelleType>();
        }
        
        public probendatenType probendaten {
            get {
                return this.probendatenField;
            }
            set {
                this.probendatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("bezugsquelle", IsNullable=false)]
        public System.Collections.Generic.List<bezugsquelleType> bezugsquellen {
            get {
                return this.bezugsquellenField;
            }
            set {
                this.bezugsquellenField = value;
            }
        }
        
        public probenmerkmaleType probenmerkmale {
            get {
                return this.probenmerkmaleField;
            }
            set {
                this.probenmerkmaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("geplantesUntersuchungsziel", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> geplanteUntersuchungsziele {
            get {
                return this.geplanteUntersuchungszieleField;
            }
            set {
                this.geplanteUntersuchungszieleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probendatenType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probendatenFMType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probendatenHYGType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(probendatenNRKPType))]
    public partial class probendatenBaseType {
        
        private probenummerType probenummerField;
        
        private string laborNummerField;
        
        private katalogXTType probenartField;
        
        private string nachprobeZuField;
        
        private string bemerkungField;
        
        public probenummerType probenummer {
            get {
                return this.probenummerField;
            }
            set {
                this.probenummerField = value;
            }
        }
        
        public string laborNummer {
            get {
                return this.laborNummerField;
            }
            set {
                this.laborNummerField = value;
            }
        }
        
        public katalogXTType probenart {
            get {
                return this.probenartField;
            }
            set {
                this.probenartField = value;
            }
        }
        
        public string nachprobeZu {
            get {
                return this.nachprobeZuField;
            }
            set {
                this.nachprobeZuField = value;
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
}

#pragma warning restore 1591
