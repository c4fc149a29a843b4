namespace MobileClientXT.Domain.External.Generated
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("textBausteineInstance", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class textbausteinXTType {
        
        private string idField;
        
        private string nameField;

        private int positionField;

        private string contentField;

        private string content2Field;

        private string contextField;

        private string processField;

        private bool editField;

        private System.DateTime createdOnField;

        private System.DateTime updatedOnField;

        private bool deletedField;

        private System.Nullable<bool> isrtfField;

        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public int position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        public string content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public string content2 {
            get {
                return this.content2Field;
            }
            set {
                this.content2Field = value;
            }
        }
        
        public string context {
            get {
                return this.contextField;
            }
            set {
                this.contextField = value;
            }
        }
        
        public string process {
            get {
                return this.processField;
            }
            set {
                this.processField = value;
            }
        }
        
        public bool edit {
            get {
                return this.editField;
            }
            set {
                this.editField = value;
            }
        }
        
        public System.DateTime createdOn {
            get {
                return this.createdOnField;
            }
            set {
                this.createdOnField = value;
            }
        }
        
        public System.DateTime updatedOn {
            get {
                return this.updatedOnField;
            }
            set {
                this.updatedOnField = value;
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
        
        public bool isrtf {
            get {
                if ((this.isrtfField.HasValue == true)) {
                    return this.isrtfField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.isrtfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isrtfSpecified {
            get {
                return this.isrtfField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.isrtfField = null;
                }
            }
        }
    }
}
