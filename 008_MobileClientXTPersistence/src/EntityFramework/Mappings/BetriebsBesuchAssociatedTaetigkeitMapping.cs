/*
 * Maps BetriebsBesuchAssociatedTaetigkeit to BETRIEBS_BESUCHE_TAETIGKEITEN, links each row to one
 * BetriebsBesuch, and keeps TaetigkeitBase out of the model.
 */
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;

using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
	public class BetriebsBesuchAssociatedTaetigkeitMapping : EntityTypeConfiguration<BetriebsBesuchAssociatedTaetigkeit>
	{
		public BetriebsBesuchAssociatedTaetigkeitMapping ()
		{
			 Map (m => {
				m.MapInheritedProperties ();
				m.ToTable ("BETRIEBS_BESUCHE_TAETIGKEITEN");
			});

			Property (bbat => bbat.TaetigkeitClassName)
				.HasMaxLength (128);

			Property (bbat => bbat.TaetigkeitId)
				.HasMaxLength (32);

			// Required association: BETRIEBS_BESUCH_ID is non-nullable, and
			// BetriebsBesuch.TaetigkeitList is the inverse collection, so both navigations share
			// this one key.
			HasRequired (e => e.BetriebsBesuch)
				.WithMany (bb => bb.TaetigkeitList)
				.Map (m => m.MapKey ("BETRIEBS_BESUCH_ID"));

			// TaetigkeitBase gets no column in this table.
			Ignore (bbat => bbat.TaetigkeitBase);

			this.AddDefaultDomainTypeMappings ();
		}
	}
}
