/*
 * Maps BetriebsBesuch to BETRIEBS_BESUCHE with two required many-to-one links, to Betrieb and to
 * Account, then applies the shared domain and transferable mappings.
 */
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;

using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
	public class BetriebsBesuchMapping : EntityTypeConfiguration<BetriebsBesuch>
	{
		public BetriebsBesuchMapping ()
		{
			Map (m => {
				m.MapInheritedProperties ();
				m.ToTable ("BETRIEBS_BESUCHE");
			});

			Property (e => e.Name)
				.HasMaxLength (128);

			Property (e => e.Nummer)
				.HasMaxLength (64);

			// WithMany() with no argument gives Betrieb no collection back to its visits; the
			// non-nullable BETRIEBE_ID column is a foreign key not exposed as a property.
			HasRequired (e => e.Betrieb)
                .WithMany()
				.Map (m => m.MapKey ("BETRIEBE_ID"));

			HasRequired (e => e.Account)
				.WithMany ()
				.Map (m => m.MapKey ("ACCOUNTS_ID"));

			this.AddDefaultDomainTypeMappings ();
			this.AddDefaultTransferableMappings (false);
		}
	}
}
