using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Services.ProcessService
{
    /// <summary>
    /// Shared base for the area-specific work item processors. It holds the localization dictionary
    /// and the states they handle.
    /// </summary>
    public class ProcessTaetigkeitenBase
    {
        protected const string DICTIONARY = "MobileClientXT.Applications:Loc.ProcessServiceRes";
        /// <summary>
        /// Every state for which ProcessTransmissionStates returns false is in this list, along
        /// with Neu.
        /// </summary>
        protected static readonly MutableState[] ProcessStates = new MutableState[] { MutableState.Pause, MutableState.Uebertragen, MutableState.Neu, MutableState.Unvollstaendig, MutableState.GemeldetPause };

        protected I18N I18N = new I18N(DICTIONARY);

        /// <summary>
        /// Returns false for Pause, Uebertragen, Unvollstaendig and GemeldetPause, setting
        /// targetState to the same state and infoText to a status text. For Pause, the item's own
        /// AdditionalStateText is kept. For every other state it returns true, with targetState Neu
        /// and an empty infoText.
        /// </summary>
        public bool ProcessTransmissionStates(TaetigkeitBase taetigkeit, out MutableState targetState, out string infoText)
        {
            infoText = "";
            targetState = MutableState.Neu;
            if (taetigkeit.State == MutableState.Pause)
            {
                targetState = MutableState.Pause;
                infoText = taetigkeit.AdditionalStateText;
                return false;
            }

            if (taetigkeit.State == MutableState.Uebertragen)
            {
                targetState = MutableState.Uebertragen;
                infoText = I18N.Loc("TransmissionInitiated");
                return false;
            }
            if (taetigkeit.State == MutableState.Unvollstaendig)
            {
                targetState = MutableState.Unvollstaendig;
                infoText = I18N.Loc("TaetigkeitUnvollstaendig");
                return false;
            }
            if (taetigkeit.State == MutableState.GemeldetPause)
            {
                targetState = MutableState.GemeldetPause;
                infoText = I18N.Loc("TransmissionPaused");
                return false;
            }
            return true;
        }

    }

}
