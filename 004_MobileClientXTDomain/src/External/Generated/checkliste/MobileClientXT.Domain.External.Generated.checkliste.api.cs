namespace MobileClientXT.Domain.External.Generated.checkliste
{


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable = false)]
    public class checkliste : checklisteTyp
    {
    }
}
