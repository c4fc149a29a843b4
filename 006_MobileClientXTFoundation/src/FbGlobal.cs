namespace MobileClientXT.Foundation
{
    /// <summary>
    /// The product line (Fachbereich) the client runs in; set at start and when the user switches.
    /// </summary>
    public static class FbGlobal
    {
        public enum MobilFachbereich
        {
            None = 0,
            LM = 1,
            FM = 2,
            TAM = 3,

            // Names the code checks for but whose product line it does not show; they are never set.
            Gewerbeaufsicht = 10,
            Arge,
            MobilePersonenzertifizierung,
            Kundendienst,
            FlMobile,
            Mobil_HMT_WBM,
            OberflächenGewässer,
            FrmUWB,
            Landwirtschaft,
            Eichamt,
            CHEMIKALIEN,
            EBReinigung,
            EBInstandhaltung,
            Fbg
        }

        public static MobilFachbereich Current { get; set; }
    }
}
