using System;
using Newtonsoft.Json;

namespace TalraTec.Data.Dtos
{
    /// <summary>Class "Termin"  Ein betriebsbezogener Termin liefert Daten für einen Termin, der zu einem Betrieb 
    /// wahrgenommen wird wie Kontrolle oder Veranstaltung.
    /// <para>
    /// Idee:  eine Termin welche beschreibt, dass in einem bestimmten Zeitraum am Ort ein Termin wahrzunehmen ist. 
    /// Als Ergebnis erhält mein dann ein schriftliches Dokument. Dokument und nähere Beschreibung hängen vom Betreiber
    /// und Termintype ab.</para><para>Default: Datum+- x wochen, rest ausblenden</para></summary>
    /// <seealso cref="TalraTec.Data.Dtos.DomainTypeDto" />
    public class TerminDto : DomainTypeDto
    {
        /// <summary>Die Termintype.</summary>
        [JsonProperty("terminbezeichnung")]
        public string TerminArt { get; set; }
        /// <summary>Datum und Zeitpunkt des naechstmoeglichen geplanten Termines.</summary>
        [JsonProperty("faelligBis")]
        public DateTime FaelligBis { get; set; }
        /// <summary>Bemerkung.</summary>
        [JsonProperty("bemerkung")]
        public string Bemerkung { get; set; }
        /// <summary>Termin ist erledigt.</summary>
        [JsonProperty("isErledigt")]
        public bool IsErledigt { get; set; }
    }
}
