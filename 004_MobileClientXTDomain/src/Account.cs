/*
 * Holds a user account made of an authority address and personal data, and derives an MD5
 * fingerprint over selected fields of both parts. The constructor creates both parts, so a new
 * account starts with neither one null. Id and the two timestamps are marked to be skipped by XML
 * serialization.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace MobileClientXT.Domain
{
    public class Account
    {
        public Account()
        {
            Behoerde = new Behoerde();
            Personal = new Personal();
        }
        
        #region Properties
        
        [XmlIgnore]
        public string Id { get; set; }
        [XmlIgnore]
        public DateTime CreatedOn { get; set; }
        [XmlIgnore]
        public DateTime UpdatedOn { get; set; }
        public Behoerde Behoerde { get; set; }
        public Personal Personal { get; set; }
        /// <summary>
        /// Recomputed on every read and never cached, so it always reflects the current field
        /// values.
        /// </summary>
        public String Hash { get {	return GetHash();} }
        
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Writes the listed Behoerde fields, then the listed Personal fields, in this fixed order
        /// into one buffer and hashes that buffer. A null part or a null field adds no bytes.
        /// Values are joined without separators, so Strasse "A1" with Hausnummer null hashes the
        /// same as Strasse "A" with Hausnummer "1". Fields not listed, such as Ortsteil or
        /// Grussformel, do not affect the hash.
        /// </summary>
        private String GetHash()
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            MemoryStream ms = new MemoryStream();
            if (Behoerde != null)
            {
                WriteStringValueToStream(ms, Behoerde.Bezeichnung);
                WriteStringValueToStream(ms, Behoerde.Strasse);
                WriteStringValueToStream(ms, Behoerde.Hausnummer);
                WriteStringValueToStream(ms, Behoerde.ZusatzBezeichnung);
                WriteStringValueToStream(ms, Behoerde.Ort);
                WriteStringValueToStream(ms, Behoerde.Postleitzahl);
                WriteStringValueToStream(ms, Behoerde.Email);
                WriteStringValueToStream(ms, Behoerde.Telefon);
                WriteStringValueToStream(ms, Behoerde.Fax);
                WriteStringValueToStream(ms, Behoerde.ADVKennung);
                WriteStringValueToStream(ms, Behoerde.KreisKennung);
                WriteStringValueToStream(ms, Behoerde.Verwaltungsgericht);
            }
            if (Personal != null)
            {
                WriteStringValueToStream(ms, Personal.Nachname);
                WriteStringValueToStream(ms, Personal.Vorname);
                WriteStringValueToStream(ms, Personal.Dienststellung);
                WriteStringValueToStream(ms, Personal.Email);
                WriteStringValueToStream(ms, Personal.Nummer);
                WriteStringValueToStream(ms, Personal.Telefon);
                WriteStringValueToStream(ms, Personal.Fax);
                WriteStringValueToStream(ms, Personal.ExternalId);
            }
            // ComputeHash reads from the current position, so without rewinding it would hash no
            // bytes at all.
            ms.Seek(0, SeekOrigin.Begin);
            Byte[] hashBytes = md5.ComputeHash(ms);
            // Turns the 16 hash bytes into 32 uppercase hex characters; for example, bytes 0A FF
            // become "0AFF".
            return BitConverter.ToString(hashBytes).Replace("-", "");
        }
        
        private void WriteStringValueToStream(Stream s, String value)
        {
            // Encoding.Default depends on the platform and runtime, so the same non-ASCII text can
            // produce different bytes, and therefore a different hash, on another system.
            if (value != null)
                s.Write(Encoding.Default.GetBytes(value), 0, Encoding.Default.GetByteCount(value));
        }
        
        #endregion
    }
}
