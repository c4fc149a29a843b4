namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class taetigkeitenInfoType {
        
        private System.Collections.Generic.List<probendatenTaetigkeitInfoType> taetigkeitProbeLMField;
        
        private System.Collections.Generic.List<probendatenTaetigkeitInfoType> taetigkeitProbeNRKPField;
        
        private System.Collections.Generic.List<probendatenTaetigkeitInfoType> taetigkeitProbeHYGField;
        
        private System.Collections.Generic.List<probendatenTaetigkeitInfoType> taetigkeitProbeFMField;
        
        private System.Collections.Generic.List<kontrolleTaetigkeitInfoType> taetigkeitKontrolleLMField;
        
        private System.Collections.Generic.List<kontrolleTaetigkeitInfoType> taetigkeitKontrolleFMField;
        
        private System.Collections.Generic.List<kontrolleTaetigkeitInfoType> taetigkeitKontrolleTAMField;
        
        private System.Collections.Generic.List<taetigkeitbaseType> taetigkeitField;
        
        public taetigkeitenInfoType() {
            this.taetigkeitField = new System.Collections.Generic.List<taetigkeitbaseType>();
            this.taetigkeitKontrolleTAMField = new System.Collections.Generic.List<kontrolleTaetigkeitInfoType>();
            this.taetigkeitKontrolleFMField = new System.Collections.Generic.List<kontrolleTaetigkeitInfoType>();
            this.taetigkeitKontrolleLMField = new System.Collections.Generic.List<kontrolleTaetigkeitInfoType>();
            this.taetigkeitProbeFMField = new System.Collections.Generic.List<probendatenTaetigkeitInfoType>();
            this.taetigkeitProbeHYGField = new System.Collections.Generic.List<probendatenTaetigkeitInfoType>();
            this.taetigkeitProbeNRKPField = new System.Collections.Generic.List<probendatenTaetigkeitInfoType>();
            this.taetigkeitProbeLMField = new System.Collections.Generic.List<probendatenTaetigkeitInfoType>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("taetigkeitProbeLM")]
        public System.Collections.Generic.List<probendatenTaetigkeitInfoType> taetigkeitProbeLM {
            get {
                return this.taetigkeitProbeLMField;
            }
            set {
                this.taetigkeitProbeLMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("taetigkeitProbeNRKP")]
        public System.Collections.Generic.List<probendatenTaetigkeitInfoType> taetigkeitProbeNRKP {
            get {
                return this.taetigkeitProbeNRKPField;
            }
            set {
                this.taetigkeitProbeNRKPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("taetigkeitProbeHYG")]
        public System.Collections.Generic.List<probendatenTaetigkeitInfoType> taetigkeitProbeHYG {
            get {
                return this.taetigkeitProbeHYGField;
            }
            set {
                this.taetigkeitProbeHYGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("taetigkeitProbeFM")]
        public System.Collections.Generic.List<probendatenTaetigkeitInfoType> taetigkeitProbeFM {
            get {
                return this.taetigkeitProbeFMField;
            }
            set {
                this.taetigkeitProbeFMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("taetigkeitKontrolleLM")]
        public System.Collections.Generic.List<kontrolleTaetigkeitInfoType> taetigkeitKontrolleLM {
            get {
                return this.taetigkeitKontrolleLMField;
            }
            set {
                this.taetigkeitKontrolleLMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("taetigkeitKontrolleFM")]
        public System.Collections.Generic.List<kontrolleTaetigkeitInfoType> taetigkeitKontrolleFM {
            get {
                return this.taetigkeitKontrolleFMField;
            }
            set {
                this.taetigkeitKontrolleFMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("taetigkeitKontrolleTAM")]
        public System.Collections.Generic.List<kontrolleTaetigkeitInfoType> taetigkeitKontrolleTAM {
            get {
                return this.taetigkeitKontrolleTAMField;
            }
            set {
                this.taetigkeitKontrolleTAMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("taetigkeit")]
        public System.Collections.Generic.List<taetigkeitbaseType> taetigkeit {
            get {
                return this.taetigkeitField;
            }
            set {
                this.taetigkeitField = value;
            }
        }
    }
}
