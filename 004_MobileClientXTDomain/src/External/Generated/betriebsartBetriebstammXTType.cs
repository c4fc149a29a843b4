namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(betriebsartBetriebXTType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betriebsartBetriebstammXTType {
        
        private string idField;
        
        private katalogXTType betriebsartKatalogField;
        
        private string nameField;
        
        private System.Nullable<bool> hauptbetriebsartField;
        
        private System.Nullable<bool> risikobetriebsartField;
        
        private System.Nullable<double> risikobasispunkteField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public katalogXTType betriebsartKatalog {
            get {
                return this.betriebsartKatalogField;
            }
            set {
                this.betriebsartKatalogField = value;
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
        
        public bool hauptbetriebsart {
            get {
                return this.hauptbetriebsartField.GetValueOrDefault();
            }
            set {
                this.hauptbetriebsartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hauptbetriebsartSpecified {
            get {
                return this.hauptbetriebsartField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hauptbetriebsartField = default(System.Nullable<bool>);
                }
            }
        }
        
        public bool risikobetriebsart {
            get {
                return this.risikobetriebsartField.GetValueOrDefault();
            }
            set {
                this.risikobetriebsartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikobetriebsartSpecified {
            get {
                return this.risikobetriebsartField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.risikobetriebsartField = default(System.Nullable<bool>);
                }
            }
        }
        
        public double risikobasispunkte {
            get {
                return this.risikobasispunkteField.GetValueOrDefault();
            }
            set {
                this.risikobasispunkteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikobasispunkteSpecified {
            get {
                return this.risikobasispunkteField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.risikobasispunkteField = default(System.Nullable<double>);
                }
            }
        }
    }
}
