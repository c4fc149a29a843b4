/*
 * Plain data holder for a staff member's name, contact details and external identifiers. Two
 * read-only properties build display names from Vorname and Nachname, and the class contains no
 * other logic.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Domain
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class Personal
    {
        #region Properties

        /// <summary>Vorname</summary>
        public String Vorname { get; set; }
        /// <summary>Nachname</summary>
        public String Nachname { get; set; }
        /// <summary>EMail</summary>
        public String Email { get; set; }
        /// <summary>Homepage</summary>
        public String Internet { get; set; }
        /// <summary>Personalnummer</summary>
        public String Nummer { get; set; }
        /// <summary>Dienststellung</summary>
        public String Dienststellung { get; set; }
        /// <summary>Telefon</summary>
        public String Telefon { get; set; }
        /// <summary>Fax</summary>
        public String Fax { get; set; }

        /// <summary>Vorname + Nachname</summary>
        public String CompleteName
        {
            get
            {
                // String concatenation treats null as empty. With Vorname null and Nachname "X",
                // the result is " X" with a leading space.
                return Vorname + " " + Nachname;
            }
        }

        /// <summary>Nachname + ", " + Vorname</summary>
        public String NachnameVorname
        {
            get
            {
                // When both parts are null, the result is just ", ".
                return Nachname + ", " + Vorname;
            }
        }
        #endregion

        public String ExternalId { get; set; }
        public String ExternalName { get; set; }
        public String ExternalShortName { get; set; }
    }
}
