#pragma warning disable 1591

namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    using System;
    using System.CodeDom.Compiler;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class werteingabeType {
        
        private werteingabeTypeWertbez wertbezField;
        
        private werteingabeTypeWert wertField;
        
        public werteingabeTypeWertbez wertbez {
            get {
                return this.wertbezField;
            }
            set {
                this.wertbezField = value;
            }
        }
        
        public werteingabeTypeWert wert {
            get {
                return this.wertField;
            }
            set {
                this.wertField = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class werteingabeTypeWertbez {
        
        private bool jnField;
        
        private string captionField;
        
        public bool jn {
            get {
                return this.jnField;
            }
            set {
                this.jnField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class werteingabeTypeWert {
        
        private bool jnField;
        
        private string captionField;
        
        public bool jn {
            get {
                return this.jnField;
            }
            set {
                this.jnField = value;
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
    }
}
#pragma warning restore 1591
