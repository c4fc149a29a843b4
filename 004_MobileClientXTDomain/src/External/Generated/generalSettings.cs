namespace MobileClientXT.Domain.External.Generated
{
    using System.Xml.Serialization;
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("generalSettingsInstance", Namespace="http://www.vendor.example/schemas", IsNullable=false)]
    public class generalSettingsType {
        
        private int synchronizationIntervalField;
        
        private int updateIntervalField;
        
        private bool anzeigeTextbausteineField;
        
        private System.Nullable<bool> internetDiensteField;
        
        private System.Nullable<bool> bilderField;
        
        private System.Nullable<bool> umbenennenSpeichernField;
        
        private System.Collections.Generic.List<LizenzFachbereichType> fachbereicheField;
        
        private string lizenzField;
        
        private System.Nullable<bool> updateIpBetriebField;
        
        private System.Nullable<System.DateTime> timestampField;
        
        private string supportAdresseField;
        
        private System.Nullable<bool> mobilPlusExportField;
        
        private System.Nullable<bool> dateienField;
        
        private System.Nullable<bool> clearAllBetriebeField;
        
        private System.Nullable<bool> rechtsnormenAktivField;
        
        public generalSettingsType() {
            this.fachbereicheField = new System.Collections.Generic.List<LizenzFachbereichType>();
        }
        
        public int SynchronizationInterval {
            get {
                return this.synchronizationIntervalField;
            }
            set {
                this.synchronizationIntervalField = value;
            }
        }
        
        public int UpdateInterval {
            get {
                return this.updateIntervalField;
            }
            set {
                this.updateIntervalField = value;
            }
        }
        
        public bool AnzeigeTextbausteine {
            get {
                return this.anzeigeTextbausteineField;
            }
            set {
                this.anzeigeTextbausteineField = value;
            }
        }
        
        public bool InternetDienste {
            get {
                return this.internetDiensteField ?? false;
            }
            set {
                this.internetDiensteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InternetDiensteSpecified {
            get {
                return this.internetDiensteField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.internetDiensteField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool Bilder {
            get {
                return this.bilderField ?? false;
            }
            set {
                this.bilderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BilderSpecified {
            get {
                return this.bilderField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.bilderField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool UmbenennenSpeichern {
            get {
                return this.umbenennenSpeichernField ?? false;
            }
            set {
                this.umbenennenSpeichernField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UmbenennenSpeichernSpecified {
            get {
                return this.umbenennenSpeichernField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.umbenennenSpeichernField = new System.Nullable<bool>();
                }
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Fachbereich", IsNullable=false)]
        public System.Collections.Generic.List<LizenzFachbereichType> Fachbereiche {
            get {
                return this.fachbereicheField;
            }
            set {
                this.fachbereicheField = value;
            }
        }
        
        public string Lizenz {
            get {
                return this.lizenzField;
            }
            set {
                this.lizenzField = value;
            }
        }
        
        public bool UpdateIpBetrieb {
            get {
                return this.updateIpBetriebField ?? false;
            }
            set {
                this.updateIpBetriebField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpdateIpBetriebSpecified {
            get {
                return this.updateIpBetriebField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.updateIpBetriebField = new System.Nullable<bool>();
                }
            }
        }
        
        public System.DateTime timestamp {
            get {
                if (this.timestampField.HasValue) {
                    return this.timestampField.Value;
                }
                else {
                    return System.DateTime.MinValue;
                }
            }
            set {
                this.timestampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timestampSpecified {
            get {
                return this.timestampField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.timestampField = new System.Nullable<System.DateTime>();
                }
            }
        }
        
        public string supportAdresse {
            get {
                return this.supportAdresseField;
            }
            set {
                this.supportAdresseField = value;
            }
        }
        
        public bool MobilPlusExport {
            get {
                return this.mobilPlusExportField ?? false;
            }
            set {
                this.mobilPlusExportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MobilPlusExportSpecified {
            get {
                return this.mobilPlusExportField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.mobilPlusExportField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool Dateien {
            get {
                return this.dateienField ?? false;
            }
            set {
                this.dateienField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateienSpecified {
            get {
                return this.dateienField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.dateienField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ClearAllBetriebe {
            get {
                return this.clearAllBetriebeField ?? false;
            }
            set {
                this.clearAllBetriebeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClearAllBetriebeSpecified {
            get {
                return this.clearAllBetriebeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.clearAllBetriebeField = new System.Nullable<bool>();
                }
            }
        }

        public bool RechtsnormenAktiv {
            get {
                return this.rechtsnormenAktivField ?? false;
            }
            set {
                this.rechtsnormenAktivField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RechtsnormenAktivSpecified {
            get {
                return this.rechtsnormenAktivField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.rechtsnormenAktivField = new System.Nullable<bool>();
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas")]
    public class LizenzFachbereichType {
        
        private FBType typField;
        
        private object itemField;
        
        public FBType Typ {
            get {
                return this.typField;
            }
            set {
                this.typField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Fehler", typeof(LizenzFachbereichTypeFehler))]
        [System.Xml.Serialization.XmlElementAttribute("FachbereichValide", typeof(LizenzFachbereichTypeFachbereichValide))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/schemas")]
    public class LizenzFachbereichTypeFachbereichValide {
        
        private System.Nullable<bool> prozessProbenahmeField;
        
        private System.Nullable<bool> prozessProbenplanField;
        
        private System.Nullable<bool> prozessNrkpProbenplanField;
        
        private System.Nullable<bool> prozessKontrolleField;
        
        private System.Nullable<bool> prozessRisikobeurteilungField;
        
        private System.Nullable<bool> prozessWeitereTaetigkeitField;

        private System.Nullable<bool> prozessWeitereTaetigkeitOhneBetriebField;

        private System.Nullable<bool> anzeigeOWIField;
        
        private System.Nullable<bool> anzeigeVerstossZeitraumField;
        
        private System.Nullable<bool> anzeigeGesetzField;
        
        private System.Nullable<bool> showUeberwacherInProbenplanField;
        
        private System.Nullable<bool> prozessHygProbenplanField;
        
        private System.Nullable<bool> prozessNichtKontrolleField;
        
        private System.Nullable<bool> hygTeilprobenCountField;
        
        private System.Nullable<bool> prozessTaetigkeitHistorieField;
        
        private System.Nullable<bool> emailErlaubenField;
        
        private System.Nullable<bool> anzeigeEmailAdressePruefberichtField;
        
        public bool ProzessProbenahme {
            get {
                return this.prozessProbenahmeField ?? false;
            }
            set {
                this.prozessProbenahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessProbenahmeSpecified {
            get {
                return this.prozessProbenahmeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessProbenahmeField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ProzessProbenplan {
            get {
                return this.prozessProbenplanField ?? false;
            }
            set {
                this.prozessProbenplanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessProbenplanSpecified {
            get {
                return this.prozessProbenplanField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessProbenplanField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ProzessNrkpProbenplan {
            get {
                return this.prozessNrkpProbenplanField ?? false;
            }
            set {
                this.prozessNrkpProbenplanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessNrkpProbenplanSpecified {
            get {
                return this.prozessNrkpProbenplanField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessNrkpProbenplanField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ProzessKontrolle {
            get {
                return this.prozessKontrolleField ?? false;
            }
            set {
                this.prozessKontrolleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessKontrolleSpecified {
            get {
                return this.prozessKontrolleField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessKontrolleField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ProzessRisikobeurteilung {
            get {
                return this.prozessRisikobeurteilungField ?? false;
            }
            set {
                this.prozessRisikobeurteilungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessRisikobeurteilungSpecified {
            get {
                return this.prozessRisikobeurteilungField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessRisikobeurteilungField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ProzessWeitereTaetigkeit {
            get {
                return this.prozessWeitereTaetigkeitField ?? false;
            }
            set {
                this.prozessWeitereTaetigkeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessWeitereTaetigkeitSpecified {
            get {
                return this.prozessWeitereTaetigkeitField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessWeitereTaetigkeitField = new System.Nullable<bool>();
                }
            }
        }

        public bool ProzessWeitereTaetigkeitOhneBetrieb {
            get {
                return this.prozessWeitereTaetigkeitOhneBetriebField ?? false;
            }
            set {
                this.prozessWeitereTaetigkeitOhneBetriebField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessWeitereTaetigkeitOhneBetriebSpecified {
            get {
                return this.prozessWeitereTaetigkeitOhneBetriebField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessWeitereTaetigkeitOhneBetriebField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool AnzeigeOWI {
            get {
                return this.anzeigeOWIField ?? false;
            }
            set {
                this.anzeigeOWIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnzeigeOWISpecified {
            get {
                return this.anzeigeOWIField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.anzeigeOWIField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool AnzeigeVerstossZeitraum {
            get {
                return this.anzeigeVerstossZeitraumField ?? false;
            }
            set {
                this.anzeigeVerstossZeitraumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnzeigeVerstossZeitraumSpecified {
            get {
                return this.anzeigeVerstossZeitraumField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.anzeigeVerstossZeitraumField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool AnzeigeGesetz {
            get {
                return this.anzeigeGesetzField ?? false;
            }
            set {
                this.anzeigeGesetzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnzeigeGesetzSpecified {
            get {
                return this.anzeigeGesetzField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.anzeigeGesetzField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ShowUeberwacherInProbenplan {
            get {
                return this.showUeberwacherInProbenplanField ?? false;
            }
            set {
                this.showUeberwacherInProbenplanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowUeberwacherInProbenplanSpecified {
            get {
                return this.showUeberwacherInProbenplanField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.showUeberwacherInProbenplanField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ProzessHygProbenplan {
            get {
                return this.prozessHygProbenplanField ?? false;
            }
            set {
                this.prozessHygProbenplanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessHygProbenplanSpecified {
            get {
                return this.prozessHygProbenplanField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessHygProbenplanField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ProzessNichtKontrolle {
            get {
                return this.prozessNichtKontrolleField ?? false;
            }
            set {
                this.prozessNichtKontrolleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessNichtKontrolleSpecified {
            get {
                return this.prozessNichtKontrolleField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessNichtKontrolleField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool HygTeilprobenCount {
            get {
                return this.hygTeilprobenCountField ?? false;
            }
            set {
                this.hygTeilprobenCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HygTeilprobenCountSpecified {
            get {
                return this.hygTeilprobenCountField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hygTeilprobenCountField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool ProzessTaetigkeitHistorie {
            get {
                return this.prozessTaetigkeitHistorieField ?? false;
            }
            set {
                this.prozessTaetigkeitHistorieField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProzessTaetigkeitHistorieSpecified {
            get {
                return this.prozessTaetigkeitHistorieField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.prozessTaetigkeitHistorieField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool EmailErlauben {
            get {
                return this.emailErlaubenField ?? false;
            }
            set {
                this.emailErlaubenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmailErlaubenSpecified {
            get {
                return this.emailErlaubenField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.emailErlaubenField = new System.Nullable<bool>();
                }
            }
        }
        
        public bool AnzeigeEmailAdressePruefbericht {
            get {
                return this.anzeigeEmailAdressePruefberichtField ?? false;
            }
            set {
                this.anzeigeEmailAdressePruefberichtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnzeigeEmailAdressePruefberichtSpecified {
            get {
                return this.anzeigeEmailAdressePruefberichtField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.anzeigeEmailAdressePruefberichtField = new System.Nullable<bool>();
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/schemas")]
    public class LizenzFachbereichTypeFehler {
        
        private System.Nullable<bool> ueberwacherFehltField;
        
        public bool UeberwacherFehlt {
            get {
                return this.ueberwacherFehltField ?? false;
            }
            set {
                this.ueberwacherFehltField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UeberwacherFehltSpecified {
            get {
                return this.ueberwacherFehltField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.ueberwacherFehltField = new System.Nullable<bool>();
                }
            }
        }
    }
}
