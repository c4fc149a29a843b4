using Newtonsoft.Json;

namespace TalraTec.Data.Dtos
{
    /// <summary>Repräsentiert einen Betrieb, der einer oder mehreren Betriebsarten zugeordnet ist.</summary>
    public class BetriebsartDto : DomainTypeDto
    {
        /// <summary>Der Name des Betriebs, der z.B. der Bezeichnung des Betriebs entsprechen kann.</summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>Setzt die Information, ob die Betriebsart eine Hauptbetriebsart ist.</summary>
        /// <value>Information, ob die Betriebsart eine Hauptbetriebsart ist.</value>
        [JsonProperty("isHauptbetriebsart")]
        public bool IsHauptBetriebsArt { get; set; }

        /// <summary>Setzt die Information, ob die Betriebsart eine Risikobetriebsart ist.
        /// </summary>
        /// <value>Information, ob die Betriebsart eine Risikobetriebsart ist.</value>
        [JsonProperty("isRisikobetriebsart")]
        public bool IsRisikoBetriebsArt { get; set; }
    }
}
