namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/schemas", IsNullable=false)]
    public class galsaniaGtin {
        
        private System.Collections.Generic.List<gtinInfoType> galsaniaGtinInfoField;
        
        private gtinErrorType errorField;
        
        public galsaniaGtin() {
            this.galsaniaGtinInfoField = new System.Collections.Generic.List<gtinInfoType>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("galsaniaGtinInfo")]
        public System.Collections.Generic.List<gtinInfoType> galsaniaGtinInfo {
            get {
                return this.galsaniaGtinInfoField;
            }
            set {
                this.galsaniaGtinInfoField = value;
            }
        }
        
        public gtinErrorType error {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class gtinInfoType {
        
        private string gtinField;
        
        private string idField;
        
        private System.DateTime timestampField;
        
        private System.Collections.Generic.List<gtinProductInfoType> productField;
        
        private gtinErrorType errorField;
        
        public gtinInfoType() {
            this.productField = new System.Collections.Generic.List<gtinProductInfoType>();
        }
        
        public string gtin {
            get {
                return this.gtinField;
            }
            set {
                this.gtinField = value;
            }
        }
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("product")]
        public System.Collections.Generic.List<gtinProductInfoType> product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        public gtinErrorType error {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class gtinProductInfoType {
        
        private string nameField;
        
        private string detailnameField;
        
        private gtinAddressType vendorField;
        
        private string maincategoryField;
        
        private string subcategoryField;
        
        private string contentsField;
        
        private string descriptionField;
        
        private string originField;
        
        private string validatedField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string detailname {
            get {
                return this.detailnameField;
            }
            set {
                this.detailnameField = value;
            }
        }
        
        public gtinAddressType vendor {
            get {
                return this.vendorField;
            }
            set {
                this.vendorField = value;
            }
        }
        
        public string maincategory {
            get {
                return this.maincategoryField;
            }
            set {
                this.maincategoryField = value;
            }
        }
        
        public string subcategory {
            get {
                return this.subcategoryField;
            }
            set {
                this.subcategoryField = value;
            }
        }
        
        public string contents {
            get {
                return this.contentsField;
            }
            set {
                this.contentsField = value;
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
        
        public string origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
            }
        }
        
        public string validated {
            get {
                return this.validatedField;
            }
            set {
                this.validatedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class gtinAddressType {
        
        private string nameField;
        
        private string glnField;
        
        private string basenumberField;
        
        private string streetField;
        
        private string zipField;
        
        private string cityField;
        
        private string stateField;
        
        private string phoneField;
        
        private string emailField;
        
        private string websiteField;
        
        private string statusField;
        
        private System.Nullable<System.DateTime> dateField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string gln {
            get {
                return this.glnField;
            }
            set {
                this.glnField = value;
            }
        }
        
        public string basenumber {
            get {
                return this.basenumberField;
            }
            set {
                this.basenumberField = value;
            }
        }
        
        public string street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        public string zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
        
        public string city {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public string website {
            get {
                return this.websiteField;
            }
            set {
                this.websiteField = value;
            }
        }
        
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public System.DateTime date {
            get {
                if (this.dateField.HasValue) {
                    return this.dateField.Value;
                }
                else {
                    return System.DateTime.MinValue;
                }
            }
            set {
                this.dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateSpecified {
            get {
                return this.dateField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.dateField = new System.Nullable<System.DateTime>();
                }
            }
        }
    }
}
