// Hand-written in the style of the xsd.exe-generated files beside it: the XSD types that the
// generated classes and their callers name but whose generated files are missing from the repository.
// Only the elements and values the callers use (no .xsd is available to regenerate them).
namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class katalogXTType {
        
        private long sidField;
        
        private string bezField;
        
        /// <remarks/>
        public long sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
            }
        }
        
        /// <remarks/>
        public string bez {
            get {
                return this.bezField;
            }
            set {
                this.bezField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betreiberType {
        
        private string idField;
        
        private string bezeichnungField;
        
        private string zusatzbezeichnungField;
        
        private adressType adresseField;
        
        private string emailField;
        
        private string internetField;
        
        private string mobilField;
        
        private string telefaxField;
        
        private string telefonField;
        
        private verantwortlicherType verantwortlicherField;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        /// <remarks/>
        public string zusatzbezeichnung {
            get {
                return this.zusatzbezeichnungField;
            }
            set {
                this.zusatzbezeichnungField = value;
            }
        }
        
        /// <remarks/>
        public adressType adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        /// <remarks/>
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        public string internet {
            get {
                return this.internetField;
            }
            set {
                this.internetField = value;
            }
        }
        
        /// <remarks/>
        public string mobil {
            get {
                return this.mobilField;
            }
            set {
                this.mobilField = value;
            }
        }
        
        /// <remarks/>
        public string telefax {
            get {
                return this.telefaxField;
            }
            set {
                this.telefaxField = value;
            }
        }
        
        /// <remarks/>
        public string telefon {
            get {
                return this.telefonField;
            }
            set {
                this.telefonField = value;
            }
        }
        
        /// <remarks/>
        public verantwortlicherType verantwortlicher {
            get {
                return this.verantwortlicherField;
            }
            set {
                this.verantwortlicherField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class verantwortlicherType {
        
        private string vornameField;
        
        private string nachnameField;
        
        /// <remarks/>
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        /// <remarks/>
        public string nachname {
            get {
                return this.nachnameField;
            }
            set {
                this.nachnameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class massnahmeInfoType {
        
        private System.DateTime datumField;
        
        private katalogXTType massnahmeArtField;
        
        private string standAusgangField;
        
        private string verantwortlichesPersonalField;
        
        private string zuTaetigkeitBezField;
        
        private System.Nullable<System.DateTime> zuTaetigkeitDatumField;
        
        /// <remarks/>
        public System.DateTime datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        /// <remarks/>
        public katalogXTType massnahmeArt {
            get {
                return this.massnahmeArtField;
            }
            set {
                this.massnahmeArtField = value;
            }
        }
        
        /// <remarks/>
        public string standAusgang {
            get {
                return this.standAusgangField;
            }
            set {
                this.standAusgangField = value;
            }
        }
        
        /// <remarks/>
        public string verantwortlichesPersonal {
            get {
                return this.verantwortlichesPersonalField;
            }
            set {
                this.verantwortlichesPersonalField = value;
            }
        }
        
        /// <remarks/>
        public string zuTaetigkeitBez {
            get {
                return this.zuTaetigkeitBezField;
            }
            set {
                this.zuTaetigkeitBezField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> zuTaetigkeitDatum {
            get {
                return this.zuTaetigkeitDatumField;
            }
            set {
                this.zuTaetigkeitDatumField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class begleitpersonType {
        
        private string idField;
        
        private string vornameField;
        
        private string nachnameField;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        /// <remarks/>
        public string nachname {
            get {
                return this.nachnameField;
            }
            set {
                this.nachnameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betriebspersonType {
        
        private string idField;
        
        private string vornameField;
        
        private string nachnameField;
        
        private System.Nullable<bool> hauptverantwortlichField;
        
        private System.Nullable<bool> verantwortlichField;
        
        private System.Nullable<bool> isAnwesenderField;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        /// <remarks/>
        public string nachname {
            get {
                return this.nachnameField;
            }
            set {
                this.nachnameField = value;
            }
        }
        
        /// <remarks/>
        public bool hauptverantwortlich {
            get {
                return this.hauptverantwortlichField.GetValueOrDefault();
            }
            set {
                this.hauptverantwortlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hauptverantwortlichSpecified {
            get {
                return this.hauptverantwortlichField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hauptverantwortlichField = default(System.Nullable<bool>);
                }
            }
        }
        
        /// <remarks/>
        public bool verantwortlich {
            get {
                return this.verantwortlichField.GetValueOrDefault();
            }
            set {
                this.verantwortlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verantwortlichSpecified {
            get {
                return this.verantwortlichField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.verantwortlichField = default(System.Nullable<bool>);
                }
            }
        }
        
        /// <remarks/>
        public bool isAnwesender {
            get {
                return this.isAnwesenderField.GetValueOrDefault();
            }
            set {
                this.isAnwesenderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isAnwesenderSpecified {
            get {
                return this.isAnwesenderField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.isAnwesenderField = default(System.Nullable<bool>);
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class extendedPropertySetType {
        
        private string nameField;
        
        private System.Collections.Generic.List<extendedPropertyType> extendedPropertyField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("extendedProperty")]
        public System.Collections.Generic.List<extendedPropertyType> extendedProperty {
            get {
                return this.extendedPropertyField;
            }
            set {
                this.extendedPropertyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class extendedPropertyType {
        
        private string nameField;
        
        private string typeField;
        
        private string ValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class weitereMerkmaleType {
        
        private string wertField;
        
        private string bemerkungField;
        
        /// <remarks/>
        public string wert {
            get {
                return this.wertField;
            }
            set {
                this.wertField = value;
            }
        }
        
        /// <remarks/>
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class parameterType {
        
        private long sidField;
        
        private System.Nullable<int> lfdnrField;
        
        private System.Nullable<int> sollField;
        
        /// <remarks/>
        public long sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
            }
        }
        
        /// <remarks/>
        public int lfdnr {
            get {
                return this.lfdnrField.GetValueOrDefault();
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lfdnrSpecified {
            get {
                return this.lfdnrField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lfdnrField = default(System.Nullable<int>);
                }
            }
        }
        
        /// <remarks/>
        public int soll {
            get {
                return this.sollField.GetValueOrDefault();
            }
            set {
                this.sollField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sollSpecified {
            get {
                return this.sollField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.sollField = default(System.Nullable<int>);
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class produktartType {
        
        private long sidField;
        
        private bool vorbelegungField;
        
        /// <remarks/>
        public long sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
            }
        }
        
        /// <remarks/>
        public bool vorbelegung {
            get {
                return this.vorbelegungField;
            }
            set {
                this.vorbelegungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class auftragFmType {
        
        private string idField;
        
        private System.Nullable<bool> massnahmeInnenDField;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public bool massnahmeInnenD {
            get {
                return this.massnahmeInnenDField.GetValueOrDefault();
            }
            set {
                this.massnahmeInnenDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool massnahmeInnenDSpecified {
            get {
                return this.massnahmeInnenDField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.massnahmeInnenDField = default(System.Nullable<bool>);
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class kennzeichnungsKontrollPositionType {
        
        private string handelsBezeichnungField;
        
        private string herstellerIdField;
        
        private string herstellerBezField;
        
        private string inverkehrbringerIdField;
        
        private string inverkehrbringerBezField;
        
        private string identPartieField;
        
        private string liefernachweisNrField;
        
        private string mhdField;
        
        private System.Nullable<double> anzahlField;
        
        private bool nichtProduktbegleitendField;
        
        private string bemerkungField;
        
        /// <remarks/>
        public string handelsBezeichnung {
            get {
                return this.handelsBezeichnungField;
            }
            set {
                this.handelsBezeichnungField = value;
            }
        }
        
        /// <remarks/>
        public string herstellerId {
            get {
                return this.herstellerIdField;
            }
            set {
                this.herstellerIdField = value;
            }
        }
        
        /// <remarks/>
        public string herstellerBez {
            get {
                return this.herstellerBezField;
            }
            set {
                this.herstellerBezField = value;
            }
        }
        
        /// <remarks/>
        public string inverkehrbringerId {
            get {
                return this.inverkehrbringerIdField;
            }
            set {
                this.inverkehrbringerIdField = value;
            }
        }
        
        /// <remarks/>
        public string inverkehrbringerBez {
            get {
                return this.inverkehrbringerBezField;
            }
            set {
                this.inverkehrbringerBezField = value;
            }
        }
        
        /// <remarks/>
        public string identPartie {
            get {
                return this.identPartieField;
            }
            set {
                this.identPartieField = value;
            }
        }
        
        /// <remarks/>
        public string liefernachweisNr {
            get {
                return this.liefernachweisNrField;
            }
            set {
                this.liefernachweisNrField = value;
            }
        }
        
        /// <remarks/>
        public string mhd {
            get {
                return this.mhdField;
            }
            set {
                this.mhdField = value;
            }
        }
        
        /// <remarks/>
        public double anzahl {
            get {
                return this.anzahlField.GetValueOrDefault();
            }
            set {
                this.anzahlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSpecified {
            get {
                return this.anzahlField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.anzahlField = default(System.Nullable<double>);
                }
            }
        }
        
        /// <remarks/>
        public bool nichtProduktbegleitend {
            get {
                return this.nichtProduktbegleitendField;
            }
            set {
                this.nichtProduktbegleitendField = value;
            }
        }
        
        /// <remarks/>
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class checklistResultsType {
        
        private long externalIdField;
        
        private System.Collections.Generic.List<checklistResultType> resultField;
        
        /// <remarks/>
        public long externalId {
            get {
                return this.externalIdField;
            }
            set {
                this.externalIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("result")]
        public System.Collections.Generic.List<checklistResultType> result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class checklistResultType {
        
        private string idField;
        
        private long externalIdField;
        
        private System.Collections.Generic.List<cellResultBaseType> cellResultsField;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public long externalId {
            get {
                return this.externalIdField;
            }
            set {
                this.externalIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cellResults")]
        public System.Collections.Generic.List<cellResultBaseType> cellResults {
            get {
                return this.cellResultsField;
            }
            set {
                this.cellResultsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(stringCellResultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(numericCellResultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(boolCellResultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(dateTimeCellResultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(catalogCellResultType))]
    public class cellResultBaseType {
        
        private int columnIndexField;
        
        private string columnIdField;
        
        /// <remarks/>
        public int columnIndex {
            get {
                return this.columnIndexField;
            }
            set {
                this.columnIndexField = value;
            }
        }
        
        /// <remarks/>
        public string columnId {
            get {
                return this.columnIdField;
            }
            set {
                this.columnIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class stringCellResultType : cellResultBaseType {
        
        private string stringValueField;
        
        /// <remarks/>
        public string stringValue {
            get {
                return this.stringValueField;
            }
            set {
                this.stringValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class numericCellResultType : cellResultBaseType {
        
        private System.Nullable<double> numericValueField;
        
        /// <remarks/>
        public double numericValue {
            get {
                return this.numericValueField.GetValueOrDefault();
            }
            set {
                this.numericValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numericValueSpecified {
            get {
                return this.numericValueField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.numericValueField = default(System.Nullable<double>);
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class boolCellResultType : cellResultBaseType {
        
        private bool isCheckedField;
        
        /// <remarks/>
        public bool isChecked {
            get {
                return this.isCheckedField;
            }
            set {
                this.isCheckedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class dateTimeCellResultType : cellResultBaseType {
        
        private System.Nullable<System.DateTime> dateValueField;
        
        /// <remarks/>
        public System.DateTime dateValue {
            get {
                return this.dateValueField.GetValueOrDefault();
            }
            set {
                this.dateValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateValueSpecified {
            get {
                return this.dateValueField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.dateValueField = default(System.Nullable<System.DateTime>);
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class catalogCellResultType : cellResultBaseType {
        
        private string selectedEntryIdField;
        
        private string selectedEntryValueField;
        
        /// <remarks/>
        public string selectedEntryId {
            get {
                return this.selectedEntryIdField;
            }
            set {
                this.selectedEntryIdField = value;
            }
        }
        
        /// <remarks/>
        public string selectedEntryValue {
            get {
                return this.selectedEntryValueField;
            }
            set {
                this.selectedEntryValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class massnahmeType {
        
        private string idField;
        
        private System.Nullable<System.DateTime> datumField;
        
        private katalogXTType massnahmeartField;
        
        private katalogXTType massnahmeStatusField;
        
        private string bemerkungField;
        
        private System.Nullable<bool> formellField;
        
        private string owiZeichenField;
        
        private verwarngeldType verwarngeldField;
        
        private betriebspersonType verantwortlichesPersonalField;
        
        private System.Collections.Generic.List<string> zuVerstossidsField;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime datum {
            get {
                return this.datumField.GetValueOrDefault();
            }
            set {
                this.datumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumSpecified {
            get {
                return this.datumField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.datumField = default(System.Nullable<System.DateTime>);
                }
            }
        }
        
        /// <remarks/>
        public katalogXTType massnahmeart {
            get {
                return this.massnahmeartField;
            }
            set {
                this.massnahmeartField = value;
            }
        }
        
        /// <remarks/>
        public katalogXTType massnahmeStatus {
            get {
                return this.massnahmeStatusField;
            }
            set {
                this.massnahmeStatusField = value;
            }
        }
        
        /// <remarks/>
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        /// <remarks/>
        public bool formell {
            get {
                return this.formellField.GetValueOrDefault();
            }
            set {
                this.formellField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool formellSpecified {
            get {
                return this.formellField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.formellField = default(System.Nullable<bool>);
                }
            }
        }
        
        /// <remarks/>
        public string owiZeichen {
            get {
                return this.owiZeichenField;
            }
            set {
                this.owiZeichenField = value;
            }
        }
        
        /// <remarks/>
        public verwarngeldType verwarngeld {
            get {
                return this.verwarngeldField;
            }
            set {
                this.verwarngeldField = value;
            }
        }
        
        /// <remarks/>
        public betriebspersonType verantwortlichesPersonal {
            get {
                return this.verantwortlichesPersonalField;
            }
            set {
                this.verantwortlichesPersonalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zuVerstossids")]
        public System.Collections.Generic.List<string> zuVerstossids {
            get {
                return this.zuVerstossidsField;
            }
            set {
                this.zuVerstossidsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class verwarngeldType {
        
        private System.Nullable<double> betragField;
        
        private System.Nullable<bool> bezahltField;
        
        private string belegnummerField;
        
        /// <remarks/>
        public double betrag {
            get {
                return this.betragField.GetValueOrDefault();
            }
            set {
                this.betragField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool betragSpecified {
            get {
                return this.betragField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.betragField = default(System.Nullable<double>);
                }
            }
        }
        
        /// <remarks/>
        public bool bezahlt {
            get {
                return this.bezahltField.GetValueOrDefault();
            }
            set {
                this.bezahltField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bezahltSpecified {
            get {
                return this.bezahltField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.bezahltField = default(System.Nullable<bool>);
                }
            }
        }
        
        /// <remarks/>
        public string belegnummer {
            get {
                return this.belegnummerField;
            }
            set {
                this.belegnummerField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class entnahmeplatzType {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class tierartFMType {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum optionTypeType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("string")]
        String,
        
        /// <remarks/>
        Date,
        
        /// <remarks/>
        Numeric,
        
        /// <remarks/>
        Catalog,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum zeitraumInEinheitType {
        
        /// <remarks/>
        Tage,
        
        /// <remarks/>
        Wochen,
        
        /// <remarks/>
        Monate,
        
        /// <remarks/>
        Jahre,
        
        /// <remarks/>
        Werktag,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum risikoKlassenArtType {
        
        /// <remarks/>
        Klasse,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum optionHervorhebungType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public enum optionDocumentType {
        
        /// <remarks/>
        Probebegleitschein,
        
        /// <remarks/>
        ANDIM,
        
        /// <remarks/>
        Bestandsplan,
        
        /// <remarks/>
        File,
        
        /// <remarks/>
        Gefaehrdungsbeurteilung,
        
        /// <remarks/>
        Image,
        
        /// <remarks/>
        Infoaushang,
        
        /// <remarks/>
        Massnahmenplan,
        
        /// <remarks/>
        PDF,
        
        /// <remarks/>
        Sonstige,
        
        /// <remarks/>
        SopToGraphic,
        
        /// <remarks/>
        Uebersichtsbild,
        
        /// <remarks/>
        Video,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public enum optionDeskriptorArtType {
        
        /// <remarks/>
        Taetigkeit,
        
        /// <remarks/>
        Betrieb,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum optionBezugsquelleType {
        
        /// <remarks/>
        Hersteller,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum optionBezugsquelleNRKPType {
        
        /// <remarks/>
        Hersteller,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum optionAuszeichnungsArtType {
        
        /// <remarks/>
        Auszeichung,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum optionMhdVerbrauchsdatumType {
        
        /// <remarks/>
        mhd,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public enum importResultTypeStatus {
        
        /// <remarks/>
        success,
        
        /// <remarks/>
        error,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public enum SmileyFarbWertungType {
        
        /// <remarks/>
        fwGruen,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public enum SmileyFarbWertungInfoType {
        
        /// <remarks/>
        gruen,
        
        /// <remarks/>
        gelb,
        
        /// <remarks/>
        rot,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public enum FBType {
        
        /// <remarks/>
        LM,
        
        /// <remarks/>
        FM,
        
        /// <remarks/>
        TAM,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.galsania.de/schemas")]
    public enum ItemChoiceType {
        
        /// <remarks/>
        HITNummer,
        
        /// <remarks/>
        adv,
        
        /// <remarks/>
        gkz5,
        
        /// <remarks/>
        mandantenKuerzel,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.galsania.de/schemas")]
    public enum ItemChoiceType1 {
        
        /// <remarks/>
        futtermittel,
        
        /// <remarks/>
        warengruppe,
    }
    
}
