/*
 * Configures how Entity Framework stores Betrieb. Inherited properties go into the BETRIEBE table,
 * a keep-list names the mapped members, and string columns get length limits and some explicit
 * column names. The shared domain mappings are applied last.
 */
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;

using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
	public class BetriebMapping : EntityTypeConfiguration<Betrieb>
	{
		public BetriebMapping ()
		{
			Map (m => {
				// MapInheritedProperties puts base-class properties as columns of BETRIEBE itself
				// (table per concrete type), not in a separate base table.
				m.MapInheritedProperties();
				m.ToTable ("BETRIEBE");
			});

			// The keep-list names Id plus every property configured below, so a new stored
			// property must be added here as well as given its settings.
			this.IgnoreAllBut<Betrieb> (
				e => e.Id,
                e => e.ExternalId,
                e => e.Bezeichnung,
                e => e.Zusatzbezeichnung,
                e => e.Email,
                e => e.Strasse,
                e => e.Hausnummer,
                e => e.Plz,
                e => e.Ort,
                e => e.FavoritPosition
			);


            Property(en => en.ExternalId)
                .HasColumnName("EXTERNALID")
                .HasMaxLength(32);

            Property(e => e.Bezeichnung)
                .HasMaxLength(255);

            Property(e => e.Zusatzbezeichnung)
                .HasColumnName("ZUS_BEZEICHNUNG")
                .HasMaxLength(255);

            Property(e => e.Email)
                .HasMaxLength(128);

            Property(e => e.Strasse)
                .HasMaxLength(128);

            // Hausnummer is stored as HAUSNR, up to 48 characters.
            Property(e => e.Hausnummer)
                .HasColumnName("HAUSNR")
                .HasMaxLength(48);

            Property(e => e.Plz)
                .HasMaxLength(64);

            Property(e => e.Ort)
                .HasMaxLength(128);

            Property(e => e.FavoritPosition).HasColumnName("FAVORIT_POS");

			this.AddDefaultDomainTypeMappings ();
		}
	}
}
