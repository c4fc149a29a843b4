/*
 * Plain address and contact record; Behoerde extends it and Betreiber holds one.
 */
namespace MobileClientXT.Domain
{	
	public class CommonAddress
	{
		#region Properties
		public string Bezeichnung { get; set; }
		public string ZusatzBezeichnung { get; set; }
		public string Strasse { get; set; }
		public string Hausnummer { get; set; }
		public string Postleitzahl { get; set; }
		public string Ort { get; set; }
		public string Ortsteil { get; set; }
		public string Telefon { get; set; }
		public string Mobil { get; set; }
		public string Fax { get; set; }
		public string Email { get; set; }
		public string Internet { get; set; }
		public string Land { get; set; }
		/// <summary>
		/// Joins the two parts with a space, and a null part becomes empty, so an address with
		/// neither part yields " ". PlzOrt follows the same rule.
		/// </summary>
		public string StrasseHausnummer { get { return string.Format("{0} {1}", Strasse, Hausnummer); } }
		public string PlzOrt { get { return string.Format("{0} {1}", Postleitzahl, Ort); } }
        #endregion
	}
}
