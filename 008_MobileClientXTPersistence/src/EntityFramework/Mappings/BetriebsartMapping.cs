/*
 * Maps Betriebsart to BETRIEBSARTEN, keeps four named members in the model, and links each row
 * optionally to a catalog entry.
 */
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;

using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
	public class BetriebsartMapping : EntityTypeConfiguration<Betriebsart>
	{
		public BetriebsartMapping ()
		{
			Map (m => {
				m.MapInheritedProperties ();
				m.ToTable ("BETRIEBSARTEN");
			});

			this.IgnoreAllBut<Betriebsart> (
				e => e.Id,
				e => e.ExternalId,
				e => e.Name,
                e => e.BetriebsartenCatalogEntry
			);

			Property (e => e.ExternalId)
				.HasColumnName ("EXTERNALID")
				.HasMaxLength (32);

			Property (e => e.Name)
				.HasMaxLength (128);

            // HasOptional makes CAT_BETRIEBSARTEN_ID nullable, so a Betriebsart can be saved
            // without a catalog entry; the entry type gets no inverse collection.
            HasOptional(e => e.BetriebsartenCatalogEntry).WithMany().Map(m => m.MapKey("CAT_BETRIEBSARTEN_ID"));

			this.AddDefaultDomainTypeMappings ();
		}
	}

}
