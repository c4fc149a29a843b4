
namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    /// <summary>
    /// Plain flags with no logic of their own; every one starts false and changes only when a
    /// controller sets it, so a new state means no flags set.
    /// </summary>
    public class ControllerStateBase
    {
		/// <summary>
		/// Marks a record being created rather than one being changed.
		/// </summary>
		public bool IsNew { get; set; }

        public bool ShowFinishPage { get; set; }

        /// <summary>
        /// beschreibt aktuell, ob der Controller Prozess am Anfang des Prozesses steht
        /// im Zusammenhang mit iOS und Android Aufnahme wird diese Variable verwendet um die
        /// Foto-/Videoview ohne das Esc. versteckt zu halten. Der Grund ist er Umstand, dass eine Datenerfassung sehr lange
        /// dauern kann (Docuemntationseinordnung) und im Nachbarort keine Netzabdnkung mehr haben kann. Deshalb soll beim Start so wenig wie
        /// moeglch im View wirklich präsent sein.
        /// </summary>
        public bool IsInitialProcessStep { get; set; }

        /// <summary>
        /// Only stored here; how an abort is handled is left to the controller that reads it.
        /// </summary>
        public bool HandleAbortProcess { get; set; }
    }
}
