using System;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Domain.Settings
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class CertificateDescriptor
	{
		//Read-Only, an der Stelle wird nichts konfiguriert
		// und die Parameter haben nichts mit den Auth-Info zu tun.
		[XmlIgnore]
		public String Subject { get; set; }
		[XmlIgnore]
		public String Issuer { get; set; }
		[XmlIgnore]
		public String IssuedFor { get; set; }
		[XmlIgnore]
		public String IssuedBy { get; set; }

		/// <summary>
		/// Only the serial number is persisted; the other fields are filled at run time.
		/// </summary>
		public String SerialNumber { get; set; }
	}
}
