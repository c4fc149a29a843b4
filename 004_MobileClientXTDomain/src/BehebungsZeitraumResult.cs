/*
 * Bundles the remedy option, an optional remedy date and a deadline; the constructor sets kpbNone
 * and a new DeadLine, so neither starts unset.
 */
using System;

namespace MobileClientXT.Domain
{	
	public class BehebungsZeitraumResult
	{
		#region Constructors
		public BehebungsZeitraumResult()
		{
			this.Behebung = KontrollPunktBehebung.kpbNone;
			this.DeadLine = new DeadLine();
		}
		#endregion
		
		#region Properties
		public KontrollPunktBehebung Behebung { get; set; }
		public DateTime? BehebungsDatum { get; set; }
		public DeadLine DeadLine { get; set; }
		#endregion
	}
}
