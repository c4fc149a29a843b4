using System;
using System.ServiceModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

#region XmlSerializer generated code

namespace MobileClientXT.RemoteServices {
    using System.Xml.Serialization;
 
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-import")]
    [System.Xml.Serialization.XmlRootAttribute("getImportSchemaRequest", Namespace="http://www.galsania.de/schemas/unified-import", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unifiedImportType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedImportRequestBaseType {
        
        private string contextField;
        
        private string importIdentifierField;
        
        private string importVersionField;
        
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
        public string importIdentifier {
            get {
                return this.importIdentifierField;
            }
            set {
                this.importIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string importVersion {
            get {
                return this.importVersionField;
            }
            set {
                this.importVersionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-import")]
    [System.Xml.Serialization.XmlRootAttribute("unifiedImportRequest", Namespace="http://www.galsania.de/schemas/unified-import", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedImportType : unifiedImportRequestBaseType {
        private System.Xml.XmlElement payloadField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.Xml.XmlElement payload {
            get {
                return this.payloadField;
            }
            set {
                this.payloadField = value;
            }
        }

    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-import")]
    [System.Xml.Serialization.XmlRootAttribute("unifiedImportResponse", Namespace="http://www.galsania.de/schemas/unified-import", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedImportResponseType {
        private System.Collections.Generic.List<System.Xml.XmlElement> anyField;

        public unifiedImportResponseType()
                : base() {
            this.anyField = new System.Collections.Generic.List<System.Xml.XmlElement>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Collections.Generic.List<System.Xml.XmlElement> Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-import")]
    [System.Xml.Serialization.XmlRootAttribute("listUnifiedImportsRequest", Namespace="http://www.galsania.de/schemas/unified-import", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listUnifiedImportsRequestType {
        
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-import")]
    [System.Xml.Serialization.XmlRootAttribute("listUnifiedImportsResponse", Namespace="http://www.galsania.de/schemas/unified-import", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listUnifiedImportsResponseType {

        private availableImportsType availableImportsField;

        public listUnifiedImportsResponseType() {
            this.availableImportsField = new availableImportsType();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public availableImportsType availableImports {
            get {
                return this.availableImportsField;
            }
            set {
                this.availableImportsField = value;
            }
        }

    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-import")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galsania.de/schemas/unified-import", IsNullable=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class availableImportsType {
        private List<unifiedImportInfoType> unifiedImportInfoField;
        private string contextField;

        public availableImportsType() {
            this.unifiedImportInfoField = new List<unifiedImportInfoType>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("unifiedImportInfo", Order=0)]
        public List<unifiedImportInfoType> unifiedImportInfo {
            get {
                return this.unifiedImportInfoField;
            }
            set {
                this.unifiedImportInfoField = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/unified-import")]
    [System.Xml.Serialization.XmlRootAttribute("getImportSchemaResponse", Namespace="http://www.galsania.de/schemas/unified-import", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unifiedImportInfoType {
        private string descriptionField;
        private string importIdentifierField;
        private string importVersionField;
        private string schemaContentField;
        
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
        public string importIdentifier {
            get {
                return this.importIdentifierField;
            }
            set {
                this.importIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string importVersion {
            get {
                return this.importVersionField;
            }
            set {
                this.importVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string schemaContent {
            get {
                return this.schemaContentField;
            }
            set {
                this.schemaContentField = value;
            }
        }
    }
}
#endregion
