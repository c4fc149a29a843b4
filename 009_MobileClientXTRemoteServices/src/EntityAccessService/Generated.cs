namespace MobileClientXT.RemoteServices.EntityAccessService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-export")]
    [System.Xml.Serialization.XmlRootAttribute("unifiedExportListRequest", Namespace="http://www.galsania.de/schemas/unified-export", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedExportListRequestType {
        
        private string contextField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string context {
            get {
                return this.contextField;
            }
            set {
                this.contextField = value;
            }
        }
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-export")]
    [System.Xml.Serialization.XmlRootAttribute("unifiedExportListResponse", Namespace="http://www.galsania.de/schemas/unified-export", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedExportListResponseType {
        
        private availableExportsType availableExportsField;

        public unifiedExportListResponseType() {
            this.availableExportsField = new availableExportsType();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public availableExportsType availableExports {
            get {
                return this.availableExportsField;
            }
            set {
                this.availableExportsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-export")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galsania.de/schemas/unified-export", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class availableExportsType {
        
        private System.Collections.Generic.List<unifiedExportType> unifiedExportField;
        
        private string contextField;

        public availableExportsType() {
            this.unifiedExportField = new System.Collections.Generic.List<unifiedExportType>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("unifiedExport", Order=0)]
        public System.Collections.Generic.List<unifiedExportType> unifiedExport {
            get {
                return this.unifiedExportField;
            }
            set {
                this.unifiedExportField = value;
            }
        }
        
        /// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public string context {
            get {
                return this.contextField;
            }
            set {
                this.contextField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-export")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galsania.de/schemas/unified-export", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedExportType {
        
        private string descriptionField;
        
        private string exportIdentifierField;
        
        private string exportVersionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string exportIdentifier {
            get {
                return this.exportIdentifierField;
            }
            set {
                this.exportIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string exportVersion {
            get {
                return this.exportVersionField;
            }
            set {
                this.exportVersionField = value;
            }
        }
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-export")]
    [System.Xml.Serialization.XmlRootAttribute("unifiedExportDownloadTokenRequest", Namespace="http://www.galsania.de/schemas/unified-export", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedExportDownloadTokenRequestType {
        
        private string contextField;
        
        private string exportIdentifierField;
        
        private string exportVersionField;
        
        private System.Collections.Generic.List<unifiedExportParamType> unifiedExportParamsField;
        
        public unifiedExportDownloadTokenRequestType() {
            this.unifiedExportParamsField = new System.Collections.Generic.List<unifiedExportParamType>();
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string context {
            get {
                return this.contextField;
            }
            set {
                this.contextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string exportIdentifier {
            get {
                return this.exportIdentifierField;
            }
            set {
                this.exportIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string exportVersion {
            get {
                return this.exportVersionField;
            }
            set {
                this.exportVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("param", IsNullable=false)]
        public System.Collections.Generic.List<unifiedExportParamType> unifiedExportParams {
            get {
                return this.unifiedExportParamsField;
            }
            set {
                this.unifiedExportParamsField = value;
            }
        }
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-export")]
    [System.Xml.Serialization.XmlRootAttribute("unifiedExportDownloadTokenResponse", Namespace="http://www.galsania.de/schemas/unified-export", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedExportDownloadTokenResponseType {
        
        private string tokenIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string tokenId {
            get {
                return this.tokenIdField;
            }
            set {
                this.tokenIdField = value;
            }
        }
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-export")]
    [System.Xml.Serialization.XmlRootAttribute("unifiedExportParams", Namespace="http://www.galsania.de/schemas/unified-export", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedExportParamsType {
        
        private System.Collections.Generic.List<unifiedExportParamType> paramField;
        
        public unifiedExportParamsType() {
            this.paramField = new System.Collections.Generic.List<unifiedExportParamType>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("param", Order=0)]
        public System.Collections.Generic.List<unifiedExportParamType> param {
            get {
                return this.paramField;
            }
            set {
                this.paramField = value;
            }
        }
    }
}
