/*
 * Represents an operator with its address and the name of the person in charge; the constructor
 * creates the address, so it starts non-null.
 */
namespace MobileClientXT.Domain
{
    public class Betreiber : ExternalAssociatedDomainType {
		
		public Betreiber()
		{
			this.CommonAddress = new CommonAddress();
		}
		
        #region Properties
        public CommonAddress CommonAddress { get; set; }
        public string VerantwortlicherVorname { get; set; }
        public string VerantwortlicherNachname { get; set; }
        /// <summary>
        /// Gives "Nachname, Vorname" and is empty only when both parts are empty; with only
        /// Nachname "Abc" the result is "Abc, ".
        /// </summary>
        public string Verantwortlicher {
            get {
                if (string.IsNullOrEmpty(VerantwortlicherNachname) && string.IsNullOrEmpty(VerantwortlicherVorname))
                {
                    return "";
                }
                return string.Format("{0}, {1}", VerantwortlicherNachname, VerantwortlicherVorname);
            }
        }
        #endregion
    }
}
