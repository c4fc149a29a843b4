// Hand-written in the style of the xsd.exe-generated files beside it: the check-list enums that
// zeilenTyp and zelleTyp name but whose generated code is missing. Only values the callers use.
namespace MobileClientXT.Domain.External.Generated.checkliste {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0")]
    public enum zeilenTypVerhalten {

        editierbareBemerkungKontrollwert,

        fehlendeEintragungTituliert,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0")]
    public enum zelleTypCheckVerstoss {

        // No caller reads or sets verstoss and no check-list XML is at hand, so the schema's values
        // are unknown; this one member (a checked cell counts as Verstoss) lets XmlSerializer map the type.
        beiAuswahl,
    }
}
