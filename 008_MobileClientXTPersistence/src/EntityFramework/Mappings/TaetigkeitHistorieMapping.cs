/*
 * Maps activity history entries to their own TAETIGKEIT_HISTORIE table, inherited properties
 * included. It sets column lengths and a renamed type column, then applies the shared domain
 * defaults.
 */
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    public class TaetigkeitHistorieMapping : EntityTypeConfiguration<TaetigkeitHistorie>
    {
        public TaetigkeitHistorieMapping()
        {
            Map(m =>
            {
                // MapInheritedProperties puts the base-class columns into this table as well, so
                // each row is complete on its own.
                m.MapInheritedProperties();
                m.ToTable("TAETIGKEIT_HISTORIE");
            });
            Property(e => e.HistorieTaetigkeitType).HasColumnName("TAETIGKEIT_TYPE");
            Property(e => e.Info).HasMaxLength(200);
            Property(e => e.BetriebBezeichnung).HasMaxLength(255);
            Property(e => e.Bezeichnung).HasMaxLength(200);
            Ignore(e => e.AttachedDocuments);

            // The explicit this receiver is needed to call an extension method from inside the
            // class. The default arguments leave Deleted ignored and cap Id at 32.
            this.AddDefaultDomainTypeMappings();
        }
    }
}
