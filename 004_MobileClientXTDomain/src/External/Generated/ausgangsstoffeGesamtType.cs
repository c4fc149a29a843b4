namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class ausgangsstoffeGesamtType {
        
        private System.Collections.Generic.List<ausgangsstoffDMType> ausgangsstoffeDMField;
        
        public ausgangsstoffeGesamtType() {
            this.ausgangsstoffeDMField = new System.Collections.Generic.List<ausgangsstoffDMType>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ausgangsstoff", IsNullable=false)]
        public System.Collections.Generic.List<ausgangsstoffDMType> ausgangsstoffeDM {
            get {
                return this.ausgangsstoffeDMField;
            }
            set {
                this.ausgangsstoffeDMField = value;
            }
        }
    }
}
