using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace TalraTec.Data.Dtos
{
    /// <summary>Class "Betrieb"</summary>
    public class BetriebDto : DomainTypeDto
    {
        /// <summary>Die bezeichnung.</summary>
        [JsonProperty("bezeichnung")]
        public String Bezeichnung { get; set; }
        /// <summary>die Zusatzbezeichnung.</summary>
        [JsonProperty("zusatzbezeichnung")]
        public String Zusatzbezeichnung { get; set; }
        /// <summary>die Strasse.</summary>
        [JsonProperty("strasse")]
        public String Strasse { get; set; }
        /// <summary>die Hausnummer.</summary>
        [JsonProperty("hausnummer")]
        public String Hausnummer { get; set; }
        /// <summary>die Postleitzahl.</summary>
        [JsonProperty("plz")]
        public String Plz { get; set; }
        /// <summary>der Ort.</summary>
        [JsonProperty("ort")]
        public String Ort { get; set; }
        /// <summary>der Ortsteil.</summary>
        [JsonProperty("ortsteil")]
        public String Ortsteil { get; set; }
        /// <summary>der Vorname des Betriebinhaber</summary>
        [JsonProperty("vorname")]
        public String Vorname { get; set; }
        /// <summary>der Nachname des BetriebInhabers</summary>
        [JsonProperty("nachname")]
        public String Nachname { get; set; }
        /// <summary>das Verantwortliche</summary>
        [JsonProperty("verantwortlicherVorname")]
        public String VerantwortlicherVorname { get; set; }
        /// <summary>das Verantwortliche</summary>      
        [JsonProperty("verantwortlicherNachname")]
        public String VerantwortlicherNachname { get; set; }
        /// <summary>die Telefonnummer</summary>
        [JsonProperty("telefon")]
        public String Telefon { get; set; }
        /// <summary>die Mobilnummer.</summary> 
        [JsonProperty("mobil")]
        public String Mobil { get; set; }
        /// <summary>die Ruhetage</summary>
        [JsonProperty("ruhetage")]
        public String Ruhetage { get; set; }
        /// <summary>die Zeiten</summary>
        [JsonProperty("oeffnungszeiten")]
        public String Oeffnungszeiten { get; set; }
        /// <summary>die Bemerkung</summary>
        [JsonProperty("bemerkung")]
        public String Bemerkung { get; set; }
        /// <summary>die Betriebsnummer</summary>
        [JsonProperty("betriebNr")]
        public String BetriebNr { get; set; }
        /// <summary>die Emailadresse</summary>
        [JsonProperty("email")]
        public String Email { get; set; }
        /// <summary>das Internet</summary>
        [JsonProperty("internet")]
        public String Internet { get; set; }
        /// <summary>Flag zur Erkennung eines Saisonbetriebes</summary> 
        [JsonProperty("saisonBetrieb")]
        public String SaisonBetrieb { get; set; }       
        /// <summary>Die Laenge.</summary>
        [JsonProperty("laenge")]
        public double Laenge { get; set; }
        /// <summary>die Breite.</summary>
        [JsonProperty("breite")]
        public double Breite { get; set; }
        
        /// <summary>der Betreiber</summary>
        [JsonProperty("betreiber")]
        public BetreiberDto Betreiber { get; set; }
        /// <summary>die Betriebsarten.</summary>
        [JsonProperty("betriebsarten")]
        public IList<BetriebsartDto> BetriebsartList { get; set; }
        /// <summary>Die Termin list.</summary>
        [JsonProperty("termine")]
        public IList<TerminDto> TerminList { get; set; }
    }
}
