using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class probendatenType : probendatenBaseType {
        
        private string verkehrsbezeichnungField;
        
        private string oberbegriffField;
        
        private katalogXTType matrixcodeField;
        
        private string eanCodeField;

        public string verkehrsbezeichnung {
            get {
                return this.verkehrsbezeichnungField;
            }
            set {
                this.verkehrsbezeichnungField = value;
            }
        }
        
        public string oberbegriff {
            get {
                return this.oberbegriffField;
            }
            set {
                this.oberbegriffField = value;
            }
        }
        
        public katalogXTType matrixcode {
            get {
                return this.matrixcodeField;
            }
            set {
                this.matrixcodeField = value;
            }
        }
        
        public string eanCode {
            get {
                return this.eanCodeField;
            }
            set {
                this.eanCodeField = value;
            }
        }
    }
}
