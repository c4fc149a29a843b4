/*
 * Adds a transfer state, a state note and a transmission date to domain types. Static helpers
 * return fixed sets of states used for filtering. Each call builds a new array, so callers can
 * change the result without affecting later calls.
 */
using System;
using System.Linq;

namespace MobileClientXT.Domain
{	
	public class Transferable : ExternalAssociatedDomainType {
		#region Properties
		public MutableState State { get; set; }
		public String AdditionalStateText { get; set; }
		public DateTime? TransmissionDate { get; set; }

		#endregion

		#region StateFilter-Methodes
		/// <summary>
		/// The business-details set contains CLOSED; the visit set below leaves CLOSED out and adds
		/// PAUSED and REPEAT instead.
		/// </summary>
		public static MutableState[] GetValidStatesForBetriebsDetails() {
			MutableState[] states = new MutableState[5] {
				MutableState.CLOSED,
				MutableState.OPEN,
				MutableState.TRANSMISSION_FAILED,
				MutableState.TRANSMISSION_INITIATED,
				MutableState.UNFINISHED
			};
			return states;
		}
		
		public static MutableState[] GetValidStatesForBetriebsBesuche() {
			MutableState[] states = new MutableState[6] {
				MutableState.OPEN,
				MutableState.TRANSMISSION_INITIATED,
				MutableState.TRANSMISSION_FAILED,
				MutableState.UNFINISHED,
				MutableState.TRANSMISSION_PAUSED,
				MutableState.TRANSMISSION_REPEAT
			};
			return states;
		}

	    /// <summary>
	    /// States in which a record may still be edited; neither CLOSED nor TRANSMISSION_INITIATED
	    /// is among them.
	    /// </summary>
	    public static MutableState[] GetValidEditStates()
	    {
            MutableState[] states = new MutableState[5]{
                MutableState.OPEN,
                MutableState.TRANSMISSION_FAILED,
                MutableState.UNFINISHED,
                MutableState.TRANSMISSION_PAUSED,
                MutableState.TRANSMISSION_REPEAT,
            };
            return states;
	    }

	    /// <summary>
	    /// States eligible for sending: INITIATED is included, while UNFINISHED and PAUSED are not.
	    /// </summary>
	    public static MutableState[] GetValidTransimissionStates()
	    {
	        MutableState[] states = new MutableState[4] {
                MutableState.OPEN,
                MutableState.TRANSMISSION_INITIATED,
                MutableState.TRANSMISSION_FAILED,
                MutableState.TRANSMISSION_REPEAT
            };
	        return states;
	    }
        
        public static MutableState[] GetUnfinishedStates() {
            return new MutableState[]{ MutableState.UNFINISHED, MutableState.TRANSMISSION_INITIATED, MutableState.TRANSMISSION_FAILED, MutableState.TRANSMISSION_PAUSED };
        }
        
        /// <summary>
        /// Returns every enum value that is not in the given set, in Enum.GetValues order. For
        /// example, inverting GetValidStatesForBetriebsDetails yields PAUSED and REPEAT plus any
        /// other members not listed there. Duplicates in the input make no difference.
        /// </summary>
        public static MutableState[] GetInvertedStates(MutableState[] states) {
            return Enum.GetValues(typeof(MutableState)).Cast<object>().Where(state => !states.Contains((MutableState)state)).Cast<MutableState>().ToArray();
        }
		#endregion

	}
}
