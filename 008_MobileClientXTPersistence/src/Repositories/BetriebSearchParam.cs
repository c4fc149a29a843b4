/*
 * Settable search options with no logic of their own: boolean flags, a date range, a term filter,
 * a sort flag and a three-value tuple.
 */
using System;

namespace MobileClientXT.Persistence.Repositories
{
	public class BetriebSearchParam
	{
		public bool SearchBetreiber { get; set; }
		public bool SearchMeineFavoriten { get; set; }
		public bool SearchMeinUeberwachnungsBezirk { get; set; }
		public bool SearchMeinAuftrag { get; set; }
		public bool SearchHauptBetriebsart { get; set; }
		public bool SearchNebenBetriebsart { get; set; }
		public bool SearchInAllAndNebenbetriebsart { get; set; }
		public bool SearchKontrolltermin { get; set; }
		public bool SearchNachkontrollTermin { get; set; }

		public bool SearchLastKontrolltermin { get; set; }
		public bool SearchLastProbenahmetermin { get; set; }

		public bool SearchNextTermin { get; set; }
		public bool SearchTrivialBezeichnung { get; set; }

		public Domain.Settings.FilterTermin FilterTermin { get; set; }
		/// <summary>
		/// Both dates stay null unless they are set.
		/// </summary>
		public DateTime? FromDate { get; set; }
		public DateTime? ToDate { get; set; }

		public bool Order { get; set; }

		/// <summary>
		/// Null unless set; this class gives no meaning to the three tuple components.
		/// </summary>
		public Tuple<int, double, double> SearchUmkreis { get; set; }
        public bool SearchBegehung { set; get; }
		public bool AddAllSearchItemResults { set; get; }
	}
}
