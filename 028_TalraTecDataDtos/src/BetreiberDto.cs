using System;
using Newtonsoft.Json;

namespace TalraTec.Data.Dtos
{
    /// <summary>Repräsentiert einen Betreiber, der ein oder mehrere Betriebe betreiben kann.</summary>
    public class BetreiberDto : DomainTypeDto
    {
        /// <summary>die Bezeichnung.</summary>
        [JsonProperty("bezeichnung")]
        public String CommonAddressBezeichnung { get; set; }
        /// <summary>Die zusatzbezeichnung.</summary>
        [JsonProperty("zusatzBezeichnung")]
        public String CommonAddressZusatzBezeichnung { get; set; }
        /// <summary>die Strasse.</summary>
        [JsonProperty("strasse")]
        public String CommonAddressStrasse { get; set; }
        /// <summary>die Hausnummer.</summary>
        [JsonProperty("hausnummer")]
        public String CommonAddressHausnummer { get; set; }
        /// <summary>die Postleitzahl.</summary>
        [JsonProperty("plz")]
        public String CommonAddressPostleitzahl { get; set; }
        /// <summary>der Ort.</summary>
        [JsonProperty("ort")]
        public String CommonAddressOrt { get; set; }
        /// <summary>der Ortsteil.</summary>
        [JsonProperty("ortsteil")]
        public String CommonAddressOrtsteil { get; set; }
        /// <summary>die Telefonnummer.</summary>
        [JsonProperty("telefon")]
        public String CommonAddressTelefon { get; set; }
        /// <summary>die Mobilnummer.</summary>
        [JsonProperty("mobil")]
        public String CommonAddressMobil { get; set; }
        /// <summary>die emailadresse.</summary>
        [JsonProperty("email")]
        public String CommonAddressEmail { get; set; }
        /// <summary>das internet.</summary>
        [JsonProperty("internet")]
        public String CommonAddressInternet { get; set; }
        /// <summary>das land.</summary>
        [JsonProperty("land")]
        public String CommonAddressLand { get; set; }
        
        /// <summary>Der Vorname des verantwortlichen Betreibers.</summary>
        [JsonProperty("verantwortlicherVorname")]
        public String VerantwortlicherVorname { get; set; }

        /// <summary>Der Nachname des verantwortlichen Betreibers.</summary>
        [JsonProperty("verantwortlicherNachname")]
        public String VerantwortlicherNachname { get; set; }
    }
}
