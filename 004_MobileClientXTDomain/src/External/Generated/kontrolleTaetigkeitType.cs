namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(kontrolleTaetigkeitFMType))]
    public class kontrolleTaetigkeitType : taetigkeitbaseType {
        
        private System.Nullable<bool> niederschriftJNField;
        
        private System.Nullable<bool> lichtbildJNField;
        
        private System.Nullable<bool> probenentJNField;
        
        private string probenanzahlField;
        
        private System.Nullable<double> wegstreckeField;
        
        private System.Nullable<double> wegstreckeDauerField;
        
        private System.Nullable<double> zeitaufwandField;
        
        private System.Collections.Generic.List<katalogXTType> merkblaetterField;
        
        private terminSimpleXTType nachkontrolleField;
        
        private terminSimpleXTType wiedervorlageField;
        
        private System.Collections.Generic.List<kontrollpunktType> kontrollpunkteField;
        
        private System.Collections.Generic.List<kontrollbereichBetriebType> kontrollbereicheField;
        
        private System.Collections.Generic.List<massnahmeType> massnahmenField;
        
        private System.Collections.Generic.List<string> termineErledigtField;
        
        private string erzeugterisikobeurteilungidField;
        
        private System.Nullable<bool> fristrelevantField;
        
        private string aktenzeichenField;
        
        private System.Collections.Generic.List<extendedPropertySetType> weitereKontrollmerkmaleField;
        
        private System.Nullable<bool> gebuehrenrelevantField;
        
        private System.Nullable<double> gebuehrField;
        
        private System.Nullable<bool> gebuehrBezahltField;
        
        private System.Collections.Generic.List<checklistResultsType> checklistResultField;
        
        private System.Nullable<bool> nichtKontrolliertField;
        
        private string belegnummerField;
        
        private katalogXTType produktklasseMarktkontrolleField;
        
        public kontrolleTaetigkeitType() {
            this.checklistResultField = new System.Collections.Generic.List<checklistResultsType>();
            this.weitereKontrollmerkmaleField = new System.Collections.Generic.List<extendedPropertySetType>();
            this.termineErledigtField = new System.Collections.Generic.List<string>();
            this.massnahmenField = new System.Collections.Generic.List<massnahmeType>();
            this.kontrollbereicheField = new System.Collections.Generic.List<kontrollbereichBetriebType>();
            this.kontrollpunkteField = new System.Collections.Generic.List<kontrollpunktType>();
            this.merkblaetterField = new System.Collections.Generic.List<katalogXTType>();
        }
        
        public bool niederschriftJN {
            get {
                if ((this.niederschriftJNField.HasValue == true)) {
                    return this.niederschriftJNField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.niederschriftJNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool niederschriftJNSpecified {
            get {
                return this.niederschriftJNField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.niederschriftJNField = null;
                }
            }
        }
        
        public bool lichtbildJN {
            get {
                if ((this.lichtbildJNField.HasValue == true)) {
                    return this.lichtbildJNField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.lichtbildJNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lichtbildJNSpecified {
            get {
                return this.lichtbildJNField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lichtbildJNField = null;
                }
            }
        }
        
        public bool probenentJN {
            get {
                if ((this.probenentJNField.HasValue == true)) {
                    return this.probenentJNField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.probenentJNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool probenentJNSpecified {
            get {
                return this.probenentJNField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.probenentJNField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string probenanzahl {
            get {
                return this.probenanzahlField;
            }
            set {
                this.probenanzahlField = value;
            }
        }
        
        public double wegstrecke {
            get {
                if ((this.wegstreckeField.HasValue == true)) {
                    return this.wegstreckeField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.wegstreckeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool wegstreckeSpecified {
            get {
                return this.wegstreckeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.wegstreckeField = null;
                }
            }
        }
        
        public double wegstreckeDauer {
            get {
                if ((this.wegstreckeDauerField.HasValue == true)) {
                    return this.wegstreckeDauerField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.wegstreckeDauerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool wegstreckeDauerSpecified {
            get {
                return this.wegstreckeDauerField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.wegstreckeDauerField = null;
                }
            }
        }
        
        public double zeitaufwand {
            get {
                if ((this.zeitaufwandField.HasValue == true)) {
                    return this.zeitaufwandField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.zeitaufwandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zeitaufwandSpecified {
            get {
                return this.zeitaufwandField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.zeitaufwandField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("merkblatt", IsNullable=false)]
        public System.Collections.Generic.List<katalogXTType> merkblaetter {
            get {
                return this.merkblaetterField;
            }
            set {
                this.merkblaetterField = value;
            }
        }
        
        public terminSimpleXTType nachkontrolle {
            get {
                return this.nachkontrolleField;
            }
            set {
                this.nachkontrolleField = value;
            }
        }
        
        public terminSimpleXTType wiedervorlage {
            get {
                return this.wiedervorlageField;
            }
            set {
                this.wiedervorlageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("kontrollpunkt", IsNullable=false)]
        public System.Collections.Generic.List<kontrollpunktType> kontrollpunkte {
            get {
                return this.kontrollpunkteField;
            }
            set {
                this.kontrollpunkteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("kontrollbereich", IsNullable=false)]
        public System.Collections.Generic.List<kontrollbereichBetriebType> kontrollbereiche {
            get {
                return this.kontrollbereicheField;
            }
            set {
                this.kontrollbereicheField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("massnahme", IsNullable=false)]
        public System.Collections.Generic.List<massnahmeType> massnahmen {
            get {
                return this.massnahmenField;
            }
            set {
                this.massnahmenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("id", IsNullable=false)]
        public System.Collections.Generic.List<string> termineErledigt {
            get {
                return this.termineErledigtField;
            }
            set {
                this.termineErledigtField = value;
            }
        }
        
        public string erzeugterisikobeurteilungid {
            get {
                return this.erzeugterisikobeurteilungidField;
            }
            set {
                this.erzeugterisikobeurteilungidField = value;
            }
        }
        
        public bool fristrelevant {
            get {
                if ((this.fristrelevantField.HasValue == true)) {
                    return this.fristrelevantField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.fristrelevantField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fristrelevantSpecified {
            get {
                return this.fristrelevantField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.fristrelevantField = null;
                }
            }
        }
        
        public string aktenzeichen {
            get {
                return this.aktenzeichenField;
            }
            set {
                this.aktenzeichenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("extendedPropertySet", IsNullable=false)]
        public System.Collections.Generic.List<extendedPropertySetType> weitereKontrollmerkmale {
            get {
                return this.weitereKontrollmerkmaleField;
            }
            set {
                this.weitereKontrollmerkmaleField = value;
            }
        }
        
        public bool gebuehrenrelevant {
            get {
                if ((this.gebuehrenrelevantField.HasValue == true)) {
                    return this.gebuehrenrelevantField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.gebuehrenrelevantField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gebuehrenrelevantSpecified {
            get {
                return this.gebuehrenrelevantField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gebuehrenrelevantField = null;
                }
            }
        }
        
        public double gebuehr {
            get {
                if ((this.gebuehrField.HasValue == true)) {
                    return this.gebuehrField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.gebuehrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gebuehrSpecified {
            get {
                return this.gebuehrField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gebuehrField = null;
                }
            }
        }
        
        public bool gebuehrBezahlt {
            get {
                if ((this.gebuehrBezahltField.HasValue == true)) {
                    return this.gebuehrBezahltField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.gebuehrBezahltField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gebuehrBezahltSpecified {
            get {
                return this.gebuehrBezahltField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.gebuehrBezahltField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("checklistResult")]
        public System.Collections.Generic.List<checklistResultsType> checklistResult {
            get {
                return this.checklistResultField;
            }
            set {
                this.checklistResultField = value;
            }
        }
        
        public bool nichtKontrolliert {
            get {
                if ((this.nichtKontrolliertField.HasValue == true)) {
                    return this.nichtKontrolliertField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.nichtKontrolliertField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nichtKontrolliertSpecified {
            get {
                return this.nichtKontrolliertField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.nichtKontrolliertField = null;
                }
            }
        }
        
        public string belegnummer {
            get {
                return this.belegnummerField;
            }
            set {
                this.belegnummerField = value;
            }
        }
        
        public katalogXTType produktklasseMarktkontrolle {
            get {
                return this.produktklasseMarktkontrolleField;
            }
            set {
                this.produktklasseMarktkontrolleField = value;
            }
        }
    }
}
