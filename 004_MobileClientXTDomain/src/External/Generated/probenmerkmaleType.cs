using System.Xml.Serialization;

namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    public class probenmerkmaleType
    {

        private System.Collections.Generic.List<auszeichnungType> auszeichnungenField;

        private entnahmeplatzType entnahmeplatzField;

        private haltbarkeitType haltbarkeitField;

        private externeProbenkennungType externeProbenkennungField;

        private System.Nullable<double> lagertemperaturField;

        private katalogXTType zusaetzlicheAngabeMatrixcodeField;

        private katalogXTType beVerarbeitungField;

        private katalogXTType angebotsformField;

        private katalogXTType verpackungsmaterialField;

        private System.Nullable<System.DateTime> lieferscheinVomField;

        private System.Nullable<System.DateTime> geliefertAmField;

        private System.Nullable<System.DateTime> rechnungVomField;

        private System.Nullable<System.DateTime> hergestelltAmField;

        private katalogXTType herkunftslandField;

        private string herkunftgemeindeField;

        private katalogXTType naehereAngabenHerkunftField;

        private System.Nullable<bool> selbstbedienungZugaenglichField;

        private System.Nullable<double> verkaufspreisField;

        private System.Nullable<int> alterField;

        private katalogXTType bestandteilField;

        private probenumfangType probenumfangField;

        private bezogeneVorhandeneMengeType bezogeneVorhandeneMengeField;

        public probenmerkmaleType()
        {
            this.auszeichnungenField = new System.Collections.Generic.List<auszeichnungType>();
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("auszeichnung", IsNullable = false)]
        public System.Collections.Generic.List<auszeichnungType> auszeichnungen
        {
            get
            {
                return this.auszeichnungenField;
            }
            set
            {
                this.auszeichnungenField = value;
            }
        }

        public entnahmeplatzType entnahmeplatz
        {
            get
            {
                return this.entnahmeplatzField;
            }
            set
            {
                this.entnahmeplatzField = value;
            }
        }

        public haltbarkeitType haltbarkeit
        {
            get
            {
                return this.haltbarkeitField;
            }
            set
            {
                this.haltbarkeitField = value;
            }
        }

        public externeProbenkennungType externeProbenkennung
        {
            get
            {
                return this.externeProbenkennungField;
            }
            set
            {
                this.externeProbenkennungField = value;
            }
        }

        public double lagertemperatur
        {
            get
            {
                return this.lagertemperaturField.GetValueOrDefault();
            }
            set
            {
                this.lagertemperaturField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lagertemperaturSpecified
        {
            get
            {
                return this.lagertemperaturField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.lagertemperaturField = null;
                }
            }
        }

        public katalogXTType zusaetzlicheAngabeMatrixcode
        {
            get
            {
                return this.zusaetzlicheAngabeMatrixcodeField;
            }
            set
            {
                this.zusaetzlicheAngabeMatrixcodeField = value;
            }
        }

        public katalogXTType beVerarbeitung
        {
            get
            {
                return this.beVerarbeitungField;
            }
            set
            {
                this.beVerarbeitungField = value;
            }
        }

        public katalogXTType angebotsform
        {
            get
            {
                return this.angebotsformField;
            }
            set
            {
                this.angebotsformField = value;
            }
        }

        public katalogXTType verpackungsmaterial
        {
            get
            {
                return this.verpackungsmaterialField;
            }
            set
            {
                this.verpackungsmaterialField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime lieferscheinVom
        {
            get
            {
                return this.lieferscheinVomField.GetValueOrDefault();
            }
            set
            {
                this.lieferscheinVomField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lieferscheinVomSpecified
        {
            get
            {
                return this.lieferscheinVomField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.lieferscheinVomField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime geliefertAm
        {
            get
            {
                return this.geliefertAmField.GetValueOrDefault();
            }
            set
            {
                this.geliefertAmField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool geliefertAmSpecified
        {
            get
            {
                return this.geliefertAmField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.geliefertAmField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime rechnungVom
        {
            get
            {
                return this.rechnungVomField.GetValueOrDefault();
            }
            set
            {
                this.rechnungVomField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rechnungVomSpecified
        {
            get
            {
                return this.rechnungVomField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.rechnungVomField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime hergestelltAm
        {
            get
            {
                return this.hergestelltAmField.GetValueOrDefault();
            }
            set
            {
                this.hergestelltAmField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hergestelltAmSpecified
        {
            get
            {
                return this.hergestelltAmField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.hergestelltAmField = null;
                }
            }
        }

        public katalogXTType herkunftsland
        {
            get
            {
                return this.herkunftslandField;
            }
            set
            {
                this.herkunftslandField = value;
            }
        }

        public string herkunftgemeinde
        {
            get
            {
                return this.herkunftgemeindeField;
            }
            set
            {
                this.herkunftgemeindeField = value;
            }
        }

        public katalogXTType naehereAngabenHerkunft
        {
            get
            {
                return this.naehereAngabenHerkunftField;
            }
            set
            {
                this.naehereAngabenHerkunftField = value;
            }
        }

        public bool selbstbedienungZugaenglich
        {
            get
            {
                return this.selbstbedienungZugaenglichField.GetValueOrDefault();
            }
            set
            {
                this.selbstbedienungZugaenglichField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selbstbedienungZugaenglichSpecified
        {
            get
            {
                return this.selbstbedienungZugaenglichField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.selbstbedienungZugaenglichField = null;
                }
            }
        }

        public double verkaufspreis
        {
            get
            {
                return this.verkaufspreisField.GetValueOrDefault();
            }
            set
            {
                this.verkaufspreisField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verkaufspreisSpecified
        {
            get
            {
                return this.verkaufspreisField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.verkaufspreisField = null;
                }
            }
        }

        public int alter
        {
            get
            {
                return this.alterField.GetValueOrDefault();
            }
            set
            {
                this.alterField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alterSpecified
        {
            get
            {
                return this.alterField.HasValue;
            }
            set
            {
                if (!value)
                {
                    this.alterField = null;
                }
            }
        }

        public katalogXTType bestandteil
        {
            get
            {
                return this.bestandteilField;
            }
            set
            {
                this.bestandteilField = value;
            }
        }

        public probenumfangType probenumfang
        {
            get
            {
                return this.probenumfangField;
            }
            set
            {
                this.probenumfangField = value;
            }
        }

        public bezogeneVorhandeneMengeType bezogeneVorhandeneMenge
        {
            get
            {
                return this.bezogeneVorhandeneMengeField;
            }
            set
            {
                this.bezogeneVorhandeneMengeField = value;
            }
        }
    }
}
