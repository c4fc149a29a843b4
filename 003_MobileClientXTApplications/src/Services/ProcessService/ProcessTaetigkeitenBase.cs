/*
 * Shared base for the Fachbereich processors: it maps the transmission-related state of a
 * Taetigkeit to a target state and an info text. It also holds the localization dictionary and a
 * list of process states for derived classes.
 */
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Services.ProcessService
{
    public class ProcessTaetigkeitenBase
    {
        protected const string DICTIONARY = "MobileClientXT.Applications:Loc.ProcessServiceRes";
        /// <summary>
        /// Five states that derived processors can use when selecting Taetigkeiten to handle.
        /// </summary>
        protected static readonly MutableState[] ProcessStates = new MutableState[] { MutableState.TRANSMISSION_PAUSED, MutableState.TRANSMISSION_INITIATED, MutableState.OPEN, MutableState.UNFINISHED, MutableState.GemeldetPause };

        protected I18N I18N = new I18N(DICTIONARY);

        /// <summary>
        /// For TRANSMISSION_PAUSED, TRANSMISSION_INITIATED, UNFINISHED and GemeldetPause it returns
        /// false with targetState equal to that state. Any other state returns true with
        /// targetState OPEN and an empty infoText. A paused transmission reuses the Taetigkeit's
        /// AdditionalStateText, and the other cases take localized texts.
        /// </summary>
        public bool ProcessTransmissionStates(TaetigkeitBase taetigkeit, out MutableState targetState, out string infoText)
        {
            infoText = "";
            targetState = MutableState.OPEN;
            if (taetigkeit.State == MutableState.TRANSMISSION_PAUSED)
            {
                targetState = MutableState.TRANSMISSION_PAUSED;
                infoText = taetigkeit.AdditionalStateText;
                return false;
            }

            if (taetigkeit.State == MutableState.TRANSMISSION_INITIATED)
            {
                targetState = MutableState.TRANSMISSION_INITIATED;
                infoText = I18N.Loc("TransmissionInitiated");
                return false;
            }
            if (taetigkeit.State == MutableState.UNFINISHED)
            {
                targetState = MutableState.UNFINISHED;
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
