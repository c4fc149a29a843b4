/*
 * Holds one finding of an activity. A finding is a measured parameter with its unit and
 * assessment, an optional declared content with its own unit and assessment, and an overall
 * result.
 */
using System;

namespace MobileClientXT.Domain
{	
	public class Befund : Transferable
	{
		public Befund()
		{
			// New findings start in state OPEN.
			base.State = MutableState.OPEN;
		}
		
		#region Properties
		public TaetigkeitBase Taetigkeit { get; set; }
		public String Parameter { get; set; }
		public String Einheit { get; set; }
		public String Messwert { get; set; }
		/// <summary>
		/// Joins value and unit with one space, and a null part becomes empty text; for example,
		/// Messwert "5" with Einheit null gives "5 ".
		/// </summary>
		public String MesswertWithEinheit { get { return String.Format("{0} {1}", Messwert, Einheit); } }
		public String Bewertung { get; set; }
		public String DeklarierterGehalt { get; set; }
		public String DeklarierterGehaltWithEinheit { get { return String.Format("{0} {1}", DeklarierterGehalt, EinheitDeklarierterGehalt); } }
		public String EinheitDeklarierterGehalt { get; set; }
		public String BewertungDeklarierterGehalt { get; set; }
		public String BefundErgebnis { get; set; }
		#endregion
	}
}
