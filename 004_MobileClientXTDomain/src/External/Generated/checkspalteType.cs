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
    public class checkspalteType {
        
        private int positionField;
        
        private string captionField;
        
        public int position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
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
