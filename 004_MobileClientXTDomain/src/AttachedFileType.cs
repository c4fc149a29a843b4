namespace MobileClientXT.Domain
{
    public enum AttachedFileType
    {
        /// <summary>
        /// Is not used as Attachment. Normally used to save the information about the imported File.
        /// (for example: Hilfedokumente)
        /// </summary>
        afGeneric = -1,
        /// <summary>
        /// Bilder
        /// </summary>
        afImage = 0,
        /// <summary>
        /// Hilfedokumente
        /// </summary>
        afHilfedokument = 1,
        /// <summary>
        /// Vademekum
        /// </summary>
        afVademekum = 2,
        /// <summary>
        /// Allgemeine Dokumente
        /// </summary>
        afProbenplandokument = 3,

        /// <summary>
        /// Values are stored; do not renumber.
        /// </summary>
        afProbenplandokumentNrkp = 4,

        afProbenplandokumentHyg = 5,
        Pdf = 6,
        Videos = 7,
        Andim = 8
    }
}
