namespace MobileClientXT.Domain.External.Generated.checkliste {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable = true)]
    public class checklisteTyp {

        private string nameField;

        private System.Collections.Generic.List<checklisteTypGruppe> gruppeField;

        private System.Collections.Generic.List<zeilenTyp> zeileField;

        private string beschreibungField;

        private string codeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("gruppe", Order=1)]
        public System.Collections.Generic.List<checklisteTypGruppe> gruppe {
            get {
                return this.gruppeField;
            }
            set {
                this.gruppeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("zeile", Order=2)]
        public System.Collections.Generic.List<zeilenTyp> zeile {
            get {
                return this.zeileField;
            }
            set {
                this.zeileField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable=true)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(zelleTypKatalog))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(zelleTypCheck))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(zelleTypAuswahl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(zelleTypNum))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(zelleTypText))]
    public class zelleTyp {

        private string spalteRefField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string spalteRef {
            get {
                return this.spalteRefField;
            }
            set {
                this.spalteRefField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable = true)]
    public class zelleTypKatalog : zelleTyp {

        private string katalogField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string katalog {
            get {
                return this.katalogField;
            }
            set {
                this.katalogField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable = true)]
    public class zelleTypCheck : zelleTyp {

        private bool vorbelegtField;

        private bool vorbelegtFieldSpecified;

        private double risikoField;

        private bool risikoFieldSpecified;

        private zelleTypCheckVerstoss verstossField;

        private bool verstossFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool vorbelegt {
            get {
                return this.vorbelegtField;
            }
            set {
                this.vorbelegtField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vorbelegtSpecified {
            get {
                return this.vorbelegtFieldSpecified;
            }
            set {
                this.vorbelegtFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double risiko {
            get {
                return this.risikoField;
            }
            set {
                this.risikoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikoSpecified {
            get {
                return this.risikoFieldSpecified;
            }
            set {
                this.risikoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public zelleTypCheckVerstoss verstoss {
            get {
                return this.verstossField;
            }
            set {
                this.verstossField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verstossSpecified {
            get {
                return this.verstossFieldSpecified;
            }
            set {
                this.verstossFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable = true)]
    public class zelleTypAuswahl : zelleTyp {

        private System.Collections.Generic.List<zelleTypAuswahlWert> wertField;

        private bool freitextField;

        private bool freitextFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute("wert", Order=0)]
        public System.Collections.Generic.List<zelleTypAuswahlWert> wert {
            get {
                return this.wertField;
            }
            set {
                this.wertField = value;
            }
        }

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
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.galsania.de/schemas/check-list-1.0")]
    public class zelleTypAuswahlWert {

        private string bezeichnungField;

        private string beschreibungField;

        private double risikoField;

        private bool risikoFieldSpecified;

        private string codeField;

        private int lfdnrField;

        private bool lfdnrFieldSpecified;

        private bool standardField;

        private bool standardFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double risiko {
            get {
                return this.risikoField;
            }
            set {
                this.risikoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikoSpecified {
            get {
                return this.risikoFieldSpecified;
            }
            set {
                this.risikoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lfdnrSpecified {
            get {
                return this.lfdnrFieldSpecified;
            }
            set {
                this.lfdnrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool standard {
            get {
                return this.standardField;
            }
            set {
                this.standardField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool standardSpecified {
            get {
                return this.standardFieldSpecified;
            }
            set {
                this.standardFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable = true)]
    public class zelleTypNum : zelleTyp {

        private double minField;

        private bool minFieldSpecified;

        private double maxField;

        private bool maxFieldSpecified;

        private bool risikoField;

        private bool risikoFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minSpecified {
            get {
                return this.minFieldSpecified;
            }
            set {
                this.minFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxSpecified {
            get {
                return this.maxFieldSpecified;
            }
            set {
                this.maxFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool risiko {
            get {
                return this.risikoField;
            }
            set {
                this.risikoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool risikoSpecified {
            get {
                return this.risikoFieldSpecified;
            }
            set {
                this.risikoFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable = true)]
    public class zelleTypText : zelleTyp {

        private string maskeField;

        private string vorbelegtField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string maske {
            get {
                return this.maskeField;
            }
            set {
                this.maskeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string vorbelegt {
            get {
                return this.vorbelegtField;
            }
            set {
                this.vorbelegtField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.galsania.de/schemas/check-list-1.0", IsNullable = true)]
    public class zeilenTyp {

        private string bezeichnungField;

        private System.Collections.Generic.List<zelleTyp> zellenField;

        private System.Collections.Generic.List<zeilenTyp> zeileField;

        private string beschreibungField;

        private string verstossField;

        private bool wichtigField;

        private bool wichtigFieldSpecified;

        private zeilenTypVerhalten verhaltenField;

        private bool verhaltenFieldSpecified;

        private string idField;

        private string ownerField;

        private bool kontrollbarometerField;

        private bool kontrollbarometerFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("text", typeof(zellenTypText), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("auswahl", typeof(zellenTypAuswahl), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("katalog", typeof(zellenTypKatalog), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("check", typeof(zelleTypCheck), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("datum", typeof(zellenTypDatum), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("num", typeof(zellenTypNum), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("gewichtung", IsNullable=false)]
        public System.Collections.Generic.List<zelleTyp> zellen {
            get {
                return this.zellenField;
            }
            set {
                this.zellenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("zeile", Order=2)]
        public System.Collections.Generic.List<zeilenTyp> zeile {
            get {
                return this.zeileField;
            }
            set {
                this.zeileField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string verstoss {
            get {
                return this.verstossField;
            }
            set {
                this.verstossField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool wichtig {
            get {
                return this.wichtigField;
            }
            set {
                this.wichtigField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool wichtigSpecified {
            get {
                return this.wichtigFieldSpecified;
            }
            set {
                this.wichtigFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public zeilenTypVerhalten verhalten {
            get {
                return this.verhaltenField;
            }
            set {
                this.verhaltenField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verhaltenSpecified {
            get {
                return this.verhaltenFieldSpecified;
            }
            set {
                this.verhaltenFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool kontrollbarometer {
            get {
                return this.kontrollbarometerField;
            }
            set {
                this.kontrollbarometerField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kontrollbarometerSpecified {
            get {
                return this.kontrollbarometerFieldSpecified;
            }
            set {
                this.kontrollbarometerFieldSpecified = value;
            }
        }
    }
}
