#pragma warning disable 1591

namespace MobileClientXT.Domain.External.Generated {
    using System.Xml.Serialization;
    using System;
    using System.CodeDom.Compiler;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("benutzer", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    public class benutzerType {
        
        private string idField;
        
        private System.Nullable<int> sidField;
        
        private string mandantIdField;
        
        private string mandantSidField;
        
        private string loginField;

        private System.Nullable<System.DateTime> lastLoginField;
        
        private string passwordField;
        
        private string behoerdeAdvCodeField;
        
        private string behoerdeField;
        
        private string behoerdeZusatzField;
        
        private string behoerdeTelefonField;
        
        private string behoerdeFaxField;
        
        private string behoerdeEmailField;
        
        private adressType adresseField;
        
        private string kreisKennzeichenField;
        
        private string personalCodeField;
        
        private string kuerzelField;
        
        private string anredeField;
        
        private string titelField;
        
        private string nachnameField;
        
        private string vornameField;
        
        private string funktionField;
        
        private string telefonField;
        
        private string faxField;
        
        private string emailField;
        
        private string kennungField;
        
        private System.Nullable<int> systemField;
        
        private System.Collections.Generic.List<fachbereichType> fachbereicheField;
        
        private string behoerdeInternetField;
        
        private string internetField;
        
        public benutzerType() {
            this.fachbereicheField = new System.Collections.Generic.List<fachbereichType>();
        }
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int sid {
            get {
                if ((this.sidField.HasValue == true)) {
                    return this.sidField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.sidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sidSpecified {
            get {
                return this.sidField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.sidField = null;
                }
            }
        }
        
        public string mandantId {
            get {
                return this.mandantIdField;
            }
            set {
                this.mandantIdField = value;
            }
        }
        
        public string mandantSid {
            get {
                return this.mandantSidField;
            }
            set {
                this.mandantSidField = value;
            }
        }
        
        public string login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        public System.DateTime lastLogin {
            get {
                if ((this.lastLoginField.HasValue == true)) {
                    return this.lastLoginField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.lastLoginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastLoginSpecified {
            get {
                return this.lastLoginField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lastLoginField = null;
                }
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public string behoerdeAdvCode {
            get {
                return this.behoerdeAdvCodeField;
            }
            set {
                this.behoerdeAdvCodeField = value;
            }
        }
        
        public string behoerde {
            get {
                return this.behoerdeField;
            }
            set {
                this.behoerdeField = value;
            }
        }
        
        public string behoerdeZusatz {
            get {
                return this.behoerdeZusatzField;
            }
            set {
                this.behoerdeZusatzField = value;
            }
        }
        
        public string behoerdeTelefon {
            get {
                return this.behoerdeTelefonField;
            }
            set {
                this.behoerdeTelefonField = value;
            }
        }
        
        public string behoerdeFax {
            get {
                return this.behoerdeFaxField;
            }
            set {
                this.behoerdeFaxField = value;
            }
        }
        
        public string behoerdeEmail {
            get {
                return this.behoerdeEmailField;
            }
            set {
                this.behoerdeEmailField = value;
            }
        }
        
        public adressType adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        public string kreisKennzeichen {
            get {
                return this.kreisKennzeichenField;
            }
            set {
                this.kreisKennzeichenField = value;
            }
        }
        
        public string personalCode {
            get {
                return this.personalCodeField;
            }
            set {
                this.personalCodeField = value;
            }
        }
        
        public string kuerzel {
            get {
                return this.kuerzelField;
            }
            set {
                this.kuerzelField = value;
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
        
        public string nachname {
            get {
                return this.nachnameField;
            }
            set {
                this.nachnameField = value;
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
        
        public string funktion {
            get {
                return this.funktionField;
            }
            set {
                this.funktionField = value;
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
        
        public string fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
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
        
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
        
        public int system {
            get {
                if ((this.systemField.HasValue == true)) {
                    return this.systemField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.systemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool systemSpecified {
            get {
                return this.systemField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.systemField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("fachbereich", IsNullable=false)]
        public System.Collections.Generic.List<fachbereichType> fachbereiche {
            get {
                return this.fachbereicheField;
            }
            set {
                this.fachbereicheField = value;
            }
        }
        
        public string behoerdeInternet {
            get {
                return this.behoerdeInternetField;
            }
            set {
                this.behoerdeInternetField = value;
            }
        }
        
        public string internet {
            get {
                return this.internetField;
            }
            set {
                this.internetField = value;
            }
        }
    }
}
#pragma warning restore 1591
