namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class risikobeurteilungErgebnisSmileyType : risikobeurteilungErgebnisBasisType {
        
        private System.Nullable<SmileyFarbWertungType> farbWertungField;
        
        public SmileyFarbWertungType farbWertung {
            get {
                if (this.farbWertungField.HasValue) {
                    return this.farbWertungField.Value;
                }
                else {
                    return SmileyFarbWertungType.fwGruen;
                }
            }
            set {
                this.farbWertungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool farbWertungSpecified {
            get {
                return this.farbWertungField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.farbWertungField = new System.Nullable<SmileyFarbWertungType>();
                }
            }
        }
    }
}
