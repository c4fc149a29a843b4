namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Prozessschritte der Kontrolle. Die Liste in den Fachbereichseinstellungen gibt Reihenfolge und Freischaltung zugleich vor.
    /// </summary>
    public enum KontrolleProcessStepElement
    {
        Termine,
        AllgemeneKontrolldaten,
        Kontrollpunkte,
        Checklist,
        Masnahmen,
        AllgemeneKontrolldaten2,
        Vorschau,
        Anlagen,
        Fotos,
        CheckRisikochecklisten,
        CheckKennzeichnungsKontrolle,
        Documentation,
        BegehungErfassung,
        ChecklistenDefinitionen
    }
}
