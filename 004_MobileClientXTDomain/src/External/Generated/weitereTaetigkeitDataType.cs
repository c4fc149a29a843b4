namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class weitereTaetigkeitDataType : taetigkeitbaseType {
        
        private System.Collections.Generic.List<katalogXTType> merkblaetterField;
        
        private string aktenzeichenField;
        
        private System.Nullable<bool> gebuehrenrelevantField;
        
        private System.Nullable<double> gebuehrField;
        
        private System.Nullable<bool> gebuehrBezahltField;
        
        private weitereMerkmaleType bauherrField;
        
        private weitereMerkmaleType bauortField;
        
        private weitereMerkmaleType aktenzeichenBauamtField;
        
        private weitereMerkmaleType bauvorhabenField;
        
        private System.Collections.Generic.List<extendedPropertySetType> weitereTaetigkeitsmerkmaleField;
        
        public weitereTaetigkeitDataType() {
            this.weitereTaetigkeitsmerkmaleField = new System.Collections.Generic.List<extendedPropertySetType>();
            this.merkblaetterField = new System.Collections.Generic.List<katalogXTType>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("merkblatt", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> merkblaetter {
            get {
                return this.merkblaetterField;
            }
            set {
                this.merkblaetterField = value;
            }
        }
        
        public string aktenzeichen {
            get {
                return this.aktenzeichenField;
            }
            set {
                this.aktenzeichenField = value;
            }
        }
        
        public bool gebuehrenrelevant {
            get {
                if ((this.gebuehrenrelevantField.HasValue == true)) {
                    return this.gebuehrenrelevantField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.gebuehrenrelevantField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gebuehrenrelevantSpecified {
            get {
                return this.gebuehrenrelevantField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gebuehrenrelevantField = null;
                }
            }
        }
        
        public double gebuehr {
            get {
                if ((this.gebuehrField.HasValue == true)) {
                    return this.gebuehrField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.gebuehrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gebuehrSpecified {
            get {
                return this.gebuehrField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gebuehrField = null;
                }
            }
        }
        
        public bool gebuehrBezahlt {
            get {
                if ((this.gebuehrBezahltField.HasValue == true)) {
                    return this.gebuehrBezahltField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.gebuehrBezahltField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gebuehrBezahltSpecified {
            get {
                return this.gebuehrBezahltField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gebuehrBezahltField = null;
                }
            }
        }
        
        public weitereMerkmaleType bauherr {
            get {
                return this.bauherrField;
            }
            set {
                this.bauherrField = value;
            }
        }
        
        public weitereMerkmaleType bauort {
            get {
                return this.bauortField;
            }
            set {
                this.bauortField = value;
            }
        }
        
        public weitereMerkmaleType aktenzeichenBauamt {
            get {
                return this.aktenzeichenBauamtField;
            }
            set {
                this.aktenzeichenBauamtField = value;
            }
        }
        
        public weitereMerkmaleType bauvorhaben {
            get {
                return this.bauvorhabenField;
            }
            set {
                this.bauvorhabenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("extendedPropertySet", IsNullable=false)]
        public System.Collections.Generic.List<extendedPropertySetType> weitereTaetigkeitsmerkmale {
            get {
                return this.weitereTaetigkeitsmerkmaleField;
            }
            set {
                this.weitereTaetigkeitsmerkmaleField = value;
            }
        }
    }
}
