namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(dokumentType))]
    public class documentXTType {
		
        private string mimetypeField;
        private string filenameField;
        private System.Nullable<optionDocumentType> documenttypeField;
        private byte[] contentField;
        private deskriptorType deskriptorField;
        private katalogXTType dokumentArtField;
        private string dateiEndungField;
        private string bemerkungField;

        public string mimetype {
            get {
                return this.mimetypeField;
            }
            set {
                this.mimetypeField = value;
            }
        }
        
        public string filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
        
        public optionDocumentType documenttype {
            get {
                if (this.documenttypeField.HasValue) {
                    return this.documenttypeField.Value;
                }
                else {
                    return optionDocumentType.Probebegleitschein;
                }
            }
            set {
                this.documenttypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool documenttypeSpecified {
            get {
                return this.documenttypeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.documenttypeField = new System.Nullable<optionDocumentType>();
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public deskriptorType deskriptor {
            get {
                return this.deskriptorField;
            }
            set {
                this.deskriptorField = value;
            }
        }
        
        public katalogXTType dokumentArt {
            get {
                return this.dokumentArtField;
            }
            set {
                this.dokumentArtField = value;
            }
        }
        
        public string dateiEndung {
            get {
                return this.dateiEndungField;
            }
            set {
                this.dateiEndungField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("dokumentInstance", Namespace="http://www.vendor.example/schemas", IsNullable=false)]
    public class dokumentType : documentXTType {
		
        private string idField;
        private string taetigkeitIdField;
        private string establishmentIDField;
        private string bezField;
        private string filetypeField;
        private string tagsField;
        private bool deletedField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string taetigkeitId {
            get {
                return this.taetigkeitIdField;
            }
            set {
                this.taetigkeitIdField = value;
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
        
        public string bez {
            get {
                return this.bezField;
            }
            set {
                this.bezField = value;
            }
        }
        
        public string filetype {
            get {
                return this.filetypeField;
            }
            set {
                this.filetypeField = value;
            }
        }
        
        public string tags {
            get {
                return this.tagsField;
            }
            set {
                this.tagsField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class deskriptorType {
        
        private System.Nullable<optionDeskriptorArtType> deskriptorArtField;
        
        private string deskriptorWertField;
        
        public optionDeskriptorArtType deskriptorArt {
            get {
                if (this.deskriptorArtField.HasValue) {
                    return this.deskriptorArtField.Value;
                }
                else {
                    return optionDeskriptorArtType.Taetigkeit;
                }
            }
            set {
                this.deskriptorArtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deskriptorArtSpecified {
            get {
                return this.deskriptorArtField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.deskriptorArtField = new System.Nullable<optionDeskriptorArtType>();
                }
            }
        }
        
        public string deskriptorWert {
            get {
                return this.deskriptorWertField;
            }
            set {
                this.deskriptorWertField = value;
            }
        }
    }
}
