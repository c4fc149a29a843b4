/*
 * Adds an authority's identifiers, court, lab code and letter greeting to the common address
 * fields.
 */
namespace MobileClientXT.Domain
{	
	public class Behoerde : CommonAddress
	{
		#region Properties
		public string ADVKennung { get; set; }
		public string KreisKennung { get; set; }
		public string Verwaltungsgericht { get; set; }
		public string UntersuchungsamtCode { get; set; }
		public string Grussformel { get; set; }
		#endregion
	}
}
