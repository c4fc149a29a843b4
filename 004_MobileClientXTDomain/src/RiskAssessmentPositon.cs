namespace MobileClientXT.Domain
{
    /// <summary>
    /// Risikoeinschätzung
    /// </summary>
    public class RiskAssessmentPositon
        : DomainType
    {

        /// <summary>
        /// Gruppenname
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Zeile
        /// </summary>
        public string RowDefinitionId { get; set; }

        /// <summary>
        /// Punkte
        /// </summary>
        public double Points { get; set; }

        /// <summary>
        /// Auswahl
        /// </summary>
        public string Selection { get; set; }

        /// <summary>
        /// AuswahlId
        /// </summary>
        public string SelectionId { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Bemerkung
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// Kontrollbarometer - Initialisierung?
        /// </summary>
        public bool IsKontrollbarometerRelevant { get; set; }
    }
}
