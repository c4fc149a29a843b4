namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betriebsartBetriebXTType : betriebsartBetriebstammXTType {
        
        private System.Nullable<System.DateTime> angemeldetField;
        
        private System.Nullable<System.DateTime> abgemeldetField;
        
        private System.Nullable<int> saisonBetriebVonMonatField;
        
        private System.Nullable<int> saisonBetriebBisMonatField;
        
        private System.Nullable<double> risikopunkteBisField;
        
        public System.DateTime angemeldet {
            get {
                if ((this.angemeldetField.HasValue == true)) {
                    return this.angemeldetField.Value;
                }
                else {
                    return System.DateTime.MinValue;
                }
            }
            set {
                this.angemeldetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angemeldetSpecified {
            get {
                return this.angemeldetField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.angemeldetField = null;
                }
            }
        }
        
        public System.DateTime abgemeldet {
            get {
                if ((this.abgemeldetField.HasValue == true)) {
                    return this.abgemeldetField.Value;
                }
                else {
                    return System.DateTime.MinValue;
                }
            }
            set {
                this.abgemeldetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool abgemeldetSpecified {
            get {
                return this.abgemeldetField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.abgemeldetField = null;
                }
            }
        }
        
        public int saisonBetriebVonMonat {
            get {
                if ((this.saisonBetriebVonMonatField.HasValue == true)) {
                    return this.saisonBetriebVonMonatField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.saisonBetriebVonMonatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool saisonBetriebVonMonatSpecified {
            get {
                return this.saisonBetriebVonMonatField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.saisonBetriebVonMonatField = null;
                }
            }
        }
        
        public int saisonBetriebBisMonat {
            get {
                if ((this.saisonBetriebBisMonatField.HasValue == true)) {
                    return this.saisonBetriebBisMonatField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.saisonBetriebBisMonatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool saisonBetriebBisMonatSpecified {
            get {
                return this.saisonBetriebBisMonatField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.saisonBetriebBisMonatField = null;
                }
            }
        }
        
        public double risikopunkteBis {
            get {
                if ((this.risikopunkteBisField.HasValue == true)) {
                    return this.risikopunkteBisField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.risikopunkteBisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikopunkteBisSpecified {
            get {
                return this.risikopunkteBisField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.risikopunkteBisField = null;
                }
            }
        }
    }
}
