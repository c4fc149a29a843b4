namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class fachbereicheXTType {
        
        private fachbereichLMXTType fachbereichLMField;
        
        private fachbereichFMXTType fachbereichFMField;
        
        private fachbereichXTType fachbereichTAMField;
        
        private fachbereichDMXTType fachbereichDMField;
        
        public fachbereichLMXTType fachbereichLM {
            get {
                return this.fachbereichLMField;
            }
            set {
                this.fachbereichLMField = value;
            }
        }
        
        public fachbereichFMXTType fachbereichFM {
            get {
                return this.fachbereichFMField;
            }
            set {
                this.fachbereichFMField = value;
            }
        }
        
        public fachbereichXTType fachbereichTAM {
            get {
                return this.fachbereichTAMField;
            }
            set {
                this.fachbereichTAMField = value;
            }
        }
        
        public fachbereichDMXTType fachbereichDM {
            get {
                return this.fachbereichDMField;
            }
            set {
                this.fachbereichDMField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class nummernZulassungenLMType {
        
        private string zulassungVoEGField;
        
        private string smileyverfahrenBisField;
        
        public string zulassungVoEG {
            get {
                return this.zulassungVoEGField;
            }
            set {
                this.zulassungVoEGField = value;
            }
        }
        
        public string smileyverfahrenBis {
            get {
                return this.smileyverfahrenBisField;
            }
            set {
                this.smileyverfahrenBisField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class nummernZulassungenXTType {
        
        private nummernZulassungenLMType nummernZulassungenLMField;
        
        private System.Collections.Generic.List<nummernZulassungenBetriebSetTypeNummerZulassungBetrieb> nummernZulassungenBetriebField;
        
        public nummernZulassungenXTType() {
            this.nummernZulassungenBetriebField = new System.Collections.Generic.List<nummernZulassungenBetriebSetTypeNummerZulassungBetrieb>();
        }
        
        public nummernZulassungenLMType nummernZulassungenLM {
            get {
                return this.nummernZulassungenLMField;
            }
            set {
                this.nummernZulassungenLMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("nummerZulassungBetrieb", IsNullable=false)]
        public System.Collections.Generic.List<nummernZulassungenBetriebSetTypeNummerZulassungBetrieb> nummernZulassungenBetrieb {
            get {
                return this.nummernZulassungenBetriebField;
            }
            set {
                this.nummernZulassungenBetriebField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class nummernZulassungenBetriebSetTypeNummerZulassungBetrieb {
        
        private string bezeichnungField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betriebmerkmaleDMType {
        
        private katalogXTType betriebsgroesseMineralduengerField;
        
        private katalogXTType betriebsgroesseOrganischerduengerField;
        
        public katalogXTType betriebsgroesseMineralduenger {
            get {
                return this.betriebsgroesseMineralduengerField;
            }
            set {
                this.betriebsgroesseMineralduengerField = value;
            }
        }
        
        public katalogXTType betriebsgroesseOrganischerduenger {
            get {
                return this.betriebsgroesseOrganischerduengerField;
            }
            set {
                this.betriebsgroesseOrganischerduengerField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betriebmerkmaleFMType {
        
        private katalogXTType vertriebsorganisationField;
        
        private bool? trocknungIndirektField;

        private bool? trocknungDirektGrasLMmitGasField;

        private bool? trocknungDirektGrasLMmitOelField;

        private bool? trocknungDirektGrasLMmitFestField;

        private bool? trocknungDirektSonstmitGasField;

        private bool? trocknungDirektSonstmitOelField;

        private bool? trocknungDirektSonstmitFestField;

        private bool? streckengeschaeftField;

        private int? streckengeschaeftAnteilField;

        private bool? importStreckeField;

        private int? importStreckeAnteilField;

        private bool? umschlagAuftragField;

        private bool? herstellungEinfacherMFMField;

        public katalogXTType vertriebsorganisation {
            get {
                return this.vertriebsorganisationField;
            }
            set {
                this.vertriebsorganisationField = value;
            }
        }
        
        public bool trocknungIndirekt {
            get {
                return this.trocknungIndirektField.GetValueOrDefault();
            }
            set {
                this.trocknungIndirektField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool trocknungIndirektSpecified {
            get {
                return this.trocknungIndirektField.HasValue;
            }
            set {
                if (!value) {
                    this.trocknungIndirektField = null;
                }
            }
        }
        
        public bool trocknungDirektGrasLMmitGas {
            get {
                return this.trocknungDirektGrasLMmitGasField.GetValueOrDefault();
            }
            set {
                this.trocknungDirektGrasLMmitGasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool trocknungDirektGrasLMmitGasSpecified {
            get {
                return this.trocknungDirektGrasLMmitGasField.HasValue;
            }
            set {
                if (!value) {
                    this.trocknungDirektGrasLMmitGasField = null;
                }
            }
        }
        
        public bool trocknungDirektGrasLMmitOel {
            get {
                return this.trocknungDirektGrasLMmitOelField.GetValueOrDefault();
            }
            set {
                this.trocknungDirektGrasLMmitOelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool trocknungDirektGrasLMmitOelSpecified {
            get {
                return this.trocknungDirektGrasLMmitOelField.HasValue;
            }
            set {
                if (!value) {
                    this.trocknungDirektGrasLMmitOelField = null;
                }
            }
        }
        
        public bool trocknungDirektGrasLMmitFest {
            get {
                return this.trocknungDirektGrasLMmitFestField.GetValueOrDefault();
            }
            set {
                this.trocknungDirektGrasLMmitFestField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool trocknungDirektGrasLMmitFestSpecified {
            get {
                return this.trocknungDirektGrasLMmitFestField.HasValue;
            }
            set {
                if (!value) {
                    this.trocknungDirektGrasLMmitFestField = null;
                }
            }
        }
        
        public bool trocknungDirektSonstmitGas {
            get {
                return this.trocknungDirektSonstmitGasField.GetValueOrDefault();
            }
            set {
                this.trocknungDirektSonstmitGasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool trocknungDirektSonstmitGasSpecified {
            get {
                return this.trocknungDirektSonstmitGasField.HasValue;
            }
            set {
                if (!value) {
                    this.trocknungDirektSonstmitGasField = null;
                }
            }
        }
        
        public bool trocknungDirektSonstmitOel {
            get {
                return this.trocknungDirektSonstmitOelField.GetValueOrDefault();
            }
            set {
                this.trocknungDirektSonstmitOelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool trocknungDirektSonstmitOelSpecified {
            get {
                return this.trocknungDirektSonstmitOelField.HasValue;
            }
            set {
                if (!value) {
                    this.trocknungDirektSonstmitOelField = null;
                }
            }
        }
        
        public bool trocknungDirektSonstmitFest {
            get {
                return this.trocknungDirektSonstmitFestField.GetValueOrDefault();
            }
            set {
                this.trocknungDirektSonstmitFestField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool trocknungDirektSonstmitFestSpecified {
            get {
                return this.trocknungDirektSonstmitFestField.HasValue;
            }
            set {
                if (!value) {
                    this.trocknungDirektSonstmitFestField = null;
                }
            }
        }
        
        public bool streckengeschaeft {
            get {
                return this.streckengeschaeftField.GetValueOrDefault();
            }
            set {
                this.streckengeschaeftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool streckengeschaeftSpecified {
            get {
                return this.streckengeschaeftField.HasValue;
            }
            set {
                if (!value) {
                    this.streckengeschaeftField = null;
                }
            }
        }
        
        public int streckengeschaeftAnteil {
            get {
                return this.streckengeschaeftAnteilField.GetValueOrDefault();
            }
            set {
                this.streckengeschaeftAnteilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool streckengeschaeftAnteilSpecified {
            get {
                return this.streckengeschaeftAnteilField.HasValue;
            }
            set {
                if (!value) {
                    this.streckengeschaeftAnteilField = null;
                }
            }
        }
        
        public bool importStrecke {
            get {
                return this.importStreckeField.GetValueOrDefault();
            }
            set {
                this.importStreckeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool importStreckeSpecified {
            get {
                return this.importStreckeField.HasValue;
            }
            set {
                if (!value) {
                    this.importStreckeField = null;
                }
            }
        }
        
        public int importStreckeAnteil {
            get {
                return this.importStreckeAnteilField.GetValueOrDefault();
            }
            set {
                this.importStreckeAnteilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool importStreckeAnteilSpecified {
            get {
                return this.importStreckeAnteilField.HasValue;
            }
            set {
                if (!value) {
                    this.importStreckeAnteilField = null;
                }
            }
        }
        
        public bool umschlagAuftrag {
            get {
                return this.umschlagAuftragField.GetValueOrDefault();
            }
            set {
                this.umschlagAuftragField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool umschlagAuftragSpecified {
            get {
                return this.umschlagAuftragField.HasValue;
            }
            set {
                if (!value) {
                    this.umschlagAuftragField = null;
                }
            }
        }
        
        public bool herstellungEinfacherMFM {
            get {
                return this.herstellungEinfacherMFMField.GetValueOrDefault();
            }
            set {
                this.herstellungEinfacherMFMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool herstellungEinfacherMFMSpecified {
            get {
                return this.herstellungEinfacherMFMField.HasValue;
            }
            set {
                if (!value) {
                    this.herstellungEinfacherMFMField = null;
                }
            }
        }
        
        private bool? probenplanGesetztField;

        private katalogXTType probenplanGesetztJahrField;

        private katalogXTType probenplanGesetztBetriebskategorieField;

        private string probenplanGesetztBemField;

        private bool? bazrGeaendertField;

        private System.DateTime? bazrGeaendertAmField;

        private string emailPruefberichtField;

        private bool? emailEinverstaendnisField;

        private System.DateTime? emailEinverstaendnisAmField;

        private katalogXTType handelField;

        private string handelBemField;

        private katalogXTType lagerungField;

        private string lagerungBemField;

        private katalogXTType transportField;

        private string transportBemField;

        public bool probenplanGesetzt {
            get {
                return this.probenplanGesetztField.GetValueOrDefault();
            }
            set {
                this.probenplanGesetztField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool probenplanGesetztSpecified {
            get {
                return this.probenplanGesetztField.HasValue;
            }
            set {
                if (!value) {
                    this.probenplanGesetztField = null;
                }
            }
        }
        
        public katalogXTType probenplanGesetztJahr {
            get {
                return this.probenplanGesetztJahrField;
            }
            set {
                this.probenplanGesetztJahrField = value;
            }
        }
        
        public katalogXTType probenplanGesetztBetriebskategorie {
            get {
                return this.probenplanGesetztBetriebskategorieField;
            }
            set {
                this.probenplanGesetztBetriebskategorieField = value;
            }
        }
        
        public string probenplanGesetztBem {
            get {
                return this.probenplanGesetztBemField;
            }
            set {
                this.probenplanGesetztBemField = value;
            }
        }
        
        public bool bazrGeaendert {
            get {
                return this.bazrGeaendertField.GetValueOrDefault();
            }
            set {
                this.bazrGeaendertField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bazrGeaendertSpecified {
            get {
                return this.bazrGeaendertField.HasValue;
            }
            set {
                if (!value) {
                    this.bazrGeaendertField = null;
                }
            }
        }
        
        public System.DateTime bazrGeaendertAm {
            get {
                return this.bazrGeaendertAmField.GetValueOrDefault();
            }
            set {
                this.bazrGeaendertAmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bazrGeaendertAmSpecified {
            get {
                return this.bazrGeaendertAmField.HasValue;
            }
            set {
                if (!value) {
                    this.bazrGeaendertAmField = null;
                }
            }
        }
        
        public string emailPruefbericht {
            get {
                return this.emailPruefberichtField;
            }
            set {
                this.emailPruefberichtField = value;
            }
        }
        
        public bool emailEinverstaendnis {
            get {
                return this.emailEinverstaendnisField.GetValueOrDefault();
            }
            set {
                this.emailEinverstaendnisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emailEinverstaendnisSpecified {
            get {
                return this.emailEinverstaendnisField.HasValue;
            }
            set {
                if (!value) {
                    this.emailEinverstaendnisField = null;
                }
            }
        }
        
        public System.DateTime emailEinverstaendnisAm {
            get {
                return this.emailEinverstaendnisAmField.GetValueOrDefault();
            }
            set {
                this.emailEinverstaendnisAmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emailEinverstaendnisAmSpecified {
            get {
                return this.emailEinverstaendnisAmField.HasValue;
            }
            set {
                if (!value) {
                    this.emailEinverstaendnisAmField = null;
                }
            }
        }
        
        public katalogXTType handel {
            get {
                return this.handelField;
            }
            set {
                this.handelField = value;
            }
        }

        public string handelBem {
            get {
                return this.handelBemField;
            }
            set {
                this.handelBemField = value;
            }
        }

        public katalogXTType lagerung {
            get {
                return this.lagerungField;
            }
            set {
                this.lagerungField = value;
            }
        }

        public string lagerungBem {
            get {
                return this.lagerungBemField;
            }
            set {
                this.lagerungBemField = value;
            }
        }

        public katalogXTType transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
            }
        }

        public string transportBem {
            get {
                return this.transportBemField;
            }
            set {
                this.transportBemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class betriebmerkmaleLMType {
        
        private string ruhetageField;
        
        private string oeffnungszeitenField;
        
        private bool? saisonbetriebField;

        private string saisonbetriebVonField;

        private string saisonbetriebBisField;

        private bool? infoRisikokategorieErfolgtField;

        private System.DateTime? infoRisikokategorieErfolgtAmField;

        private katalogXTType jahresumsatzField;
        
        public string ruhetage {
            get {
                return this.ruhetageField;
            }
            set {
                this.ruhetageField = value;
            }
        }
        
        public string oeffnungszeiten {
            get {
                return this.oeffnungszeitenField;
            }
            set {
                this.oeffnungszeitenField = value;
            }
        }
        
        public bool saisonbetrieb {
            get {
                return this.saisonbetriebField.GetValueOrDefault();
            }
            set {
                this.saisonbetriebField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool saisonbetriebSpecified {
            get {
                return this.saisonbetriebField.HasValue;
            }
            set {
                if (!value) {
                    this.saisonbetriebField = null;
                }
            }
        }
        
        public string saisonbetriebVon {
            get {
                return this.saisonbetriebVonField;
            }
            set {
                this.saisonbetriebVonField = value;
            }
        }
        
        public string saisonbetriebBis {
            get {
                return this.saisonbetriebBisField;
            }
            set {
                this.saisonbetriebBisField = value;
            }
        }
        
        public bool infoRisikokategorieErfolgt {
            get {
                return this.infoRisikokategorieErfolgtField.GetValueOrDefault();
            }
            set {
                this.infoRisikokategorieErfolgtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool infoRisikokategorieErfolgtSpecified {
            get {
                return this.infoRisikokategorieErfolgtField.HasValue;
            }
            set {
                if (!value) {
                    this.infoRisikokategorieErfolgtField = null;
                }
            }
        }
        
        public System.DateTime infoRisikokategorieErfolgtAm {
            get {
                return this.infoRisikokategorieErfolgtAmField.GetValueOrDefault();
            }
            set {
                this.infoRisikokategorieErfolgtAmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool infoRisikokategorieErfolgtAmSpecified {
            get {
                return this.infoRisikokategorieErfolgtAmField.HasValue;
            }
            set {
                if (!value) {
                    this.infoRisikokategorieErfolgtAmField = null;
                }
            }
        }
        
        public katalogXTType jahresumsatz {
            get {
                return this.jahresumsatzField;
            }
            set {
                this.jahresumsatzField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class merkmaleXTType {
        
        private betriebmerkmaleLMType merkmaleLMField;
        
        private System.Collections.Generic.List<merkmaleBetriebSetTypeMerkmalBetrieb> merkmaleBetriebField;
        
        private betriebmerkmaleFMType merkmaleFMField;
        
        private betriebmerkmaleDMType merkmaleDMField;
        
        public merkmaleXTType() {
            this.merkmaleBetriebField = new System.Collections.Generic.List<merkmaleBetriebSetTypeMerkmalBetrieb>();
        }
        
        public betriebmerkmaleLMType merkmaleLM {
            get {
                return this.merkmaleLMField;
            }
            set {
                this.merkmaleLMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("merkmalBetrieb", IsNullable=false)]
        public System.Collections.Generic.List<merkmaleBetriebSetTypeMerkmalBetrieb> merkmaleBetrieb {
            get {
                return this.merkmaleBetriebField;
            }
            set {
                this.merkmaleBetriebField = value;
            }
        }
        
        public betriebmerkmaleFMType merkmaleFM {
            get {
                return this.merkmaleFMField;
            }
            set {
                this.merkmaleFMField = value;
            }
        }
        
        public betriebmerkmaleDMType merkmaleDM {
            get {
                return this.merkmaleDMField;
            }
            set {
                this.merkmaleDMField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galsania.de/schemas")]
    public class merkmaleBetriebSetTypeMerkmalBetrieb {
        
        private string bezeichnungField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class personXTType {
        
        private string idField;
        
        private string anredeField;
        
        private string titelField;
        
        private string vornameField;
        
        private string nachnameField;
        
        private string namevorsatzField;
        
        private string namezusatzField;
        
        private bool? betriebsverantwortlicherField;

        private bool? inhaberField;

        private bool? betreiberpersonalField;

        private string infoField;

        private System.Collections.Generic.List<katalogXTType> funktionenField;

        private string telefonField;

        private string telefaxField;

        private string mobilField;

        private string emailField;

        private System.Collections.Generic.List<katalogXTType> sachkundenachweiseField;

        private System.DateTime? geburtsdatumField;

        private string geburtsortField;

        private string strasseField;

        private string hausnummerField;

        private string plzField;

        private string ortField;

        public personXTType() {
            this.sachkundenachweiseField = new System.Collections.Generic.List<katalogXTType>();
            this.funktionenField = new System.Collections.Generic.List<katalogXTType>();
        }
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string anrede {
            get {
                return this.anredeField;
            }
            set {
                this.anredeField = value;
            }
        }
        
        public string titel {
            get {
                return this.titelField;
            }
            set {
                this.titelField = value;
            }
        }
        
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        public string nachname {
            get {
                return this.nachnameField;
            }
            set {
                this.nachnameField = value;
            }
        }
        
        public string namevorsatz {
            get {
                return this.namevorsatzField;
            }
            set {
                this.namevorsatzField = value;
            }
        }
        
        public string namezusatz {
            get {
                return this.namezusatzField;
            }
            set {
                this.namezusatzField = value;
            }
        }
        
        public bool betriebsverantwortlicher {
            get {
                return this.betriebsverantwortlicherField.GetValueOrDefault();
            }
            set {
                this.betriebsverantwortlicherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool betriebsverantwortlicherSpecified {
            get {
                return this.betriebsverantwortlicherField.HasValue;
            }
            set {
                if (!value) {
                    this.betriebsverantwortlicherField = null;
                }
            }
        }
        
        public bool inhaber {
            get {
                return this.inhaberField.GetValueOrDefault();
            }
            set {
                this.inhaberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inhaberSpecified {
            get {
                return this.inhaberField.HasValue;
            }
            set {
                if (!value) {
                    this.inhaberField = null;
                }
            }
        }
        
        public bool betreiberpersonal {
            get {
                return this.betreiberpersonalField.GetValueOrDefault();
            }
            set {
                this.betreiberpersonalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool betreiberpersonalSpecified {
            get {
                return this.betreiberpersonalField.HasValue;
            }
            set {
                if (!value) {
                    this.betreiberpersonalField = null;
                }
            }
        }
        
        public string info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("funktion", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> funktionen {
            get {
                return this.funktionenField;
            }
            set {
                this.funktionenField = value;
            }
        }
        
        public string telefon {
            get {
                return this.telefonField;
            }
            set {
                this.telefonField = value;
            }
        }
        
        public string telefax {
            get {
                return this.telefaxField;
            }
            set {
                this.telefaxField = value;
            }
        }
        
        public string mobil {
            get {
                return this.mobilField;
            }
            set {
                this.mobilField = value;
            }
        }
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("sachkundenachweis", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> sachkundenachweise {
            get {
                return this.sachkundenachweiseField;
            }
            set {
                this.sachkundenachweiseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime geburtsdatum {
            get {
                return this.geburtsdatumField.GetValueOrDefault();
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool geburtsdatumSpecified {
            get {
                return this.geburtsdatumField.HasValue;
            }
            set {
                if (!value) {
                    this.geburtsdatumField = null;
                }
            }
        }
        
        public string geburtsort {
            get {
                return this.geburtsortField;
            }
            set {
                this.geburtsortField = value;
            }
        }
        
        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
            }
        }
        
        public string hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
            }
        }
        
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
    }
}
