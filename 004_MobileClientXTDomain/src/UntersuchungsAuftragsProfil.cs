/*
 * A named analysis profile, with a flag saying whether all entries are required.
 */
namespace MobileClientXT.Domain
{
    public class UntersuchungsAuftragsProfil : DomainType
    {
		public string Name { get; set; }
		public bool AllEntriesRequired { get; set; }
    }
}
