namespace MobileClientXT.Domain.External.Generated.checkliste {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas/check-list-1.0")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0", IsNullable=false)]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class checklisten {
    
    private System.Collections.Generic.List<checklisteTyp> checklisteField;
    
    [System.Xml.Serialization.XmlElementAttribute("checkliste", Order=0)]
    public System.Collections.Generic.List<checklisteTyp> checkliste {
      get {
        return this.checklisteField;
      }
      set {
        this.checklisteField = value;
      }
    }
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0", IsNullable=true)]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class zellenTyp {
    
    private System.Collections.Generic.List<zelleTyp> itemsField;
    
    [System.Xml.Serialization.XmlElementAttribute("num", typeof(zellenTypNum), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("auswahl", typeof(zellenTypAuswahl), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("text", typeof(zellenTypText), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("check", typeof(zelleTypCheck), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("datum", typeof(zellenTypDatum), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("gewichtung", typeof(zelleTyp), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("katalog", typeof(zellenTypKatalog), Order=0)]
    public System.Collections.Generic.List<zelleTyp> Items {
      get {
        return this.itemsField;
      }
      set {
        this.itemsField = value;
      }
    }
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas/check-list-1.0")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class zellenTypText : zelleTypText {
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas/check-list-1.0")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class zellenTypDatum : zelleTyp {
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas/check-list-1.0")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class zellenTypKatalog : zelleTypKatalog {
    
    private bool freitextField;
    
    private bool freitextFieldSpecified;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool freitext {
      get {
        return this.freitextField;
      }
      set {
        this.freitextField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool freitextSpecified {
      get {
        return this.freitextFieldSpecified;
      }
      set {
        this.freitextFieldSpecified = value;
      }
    }
    
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas/check-list-1.0")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class zellenTypNum : zelleTypNum {
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas/check-list-1.0")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class zellenTypAuswahl : zelleTypAuswahl {
  }
}
