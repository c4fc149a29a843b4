/*
 * Maps the control point catalog entry to table CAT_KONTROLLPUNKTE, copying inherited properties
 * into it. It sets column names and length limits for the remedy, violation, law, reference and
 * description texts before the shared domain and catalog mappings.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class KontrollPunkteCatalogEntryMapping : EntityTypeConfiguration<KontrollPunkteCatalogEntry>
    {
        public KontrollPunkteCatalogEntryMapping()
        {
            Map(m => { m.MapInheritedProperties(); });

            ToTable("CAT_KONTROLLPUNKTE");

            // Both long texts get short explicit column names and allow up to 4000 characters, the
            // same limit as Description.
            Property(p => p.BehebungsText).HasColumnName("BEHEBUNG_TXT").HasMaxLength(4000);
            Property(p => p.VerstossText).HasColumnName("VERSTOSS_TXT").HasMaxLength(4000);
            Property(e => e.Gesetz).HasMaxLength(30);
            Property(e => e.Fundstelle).HasMaxLength(255);
            Property(p => p.Description).HasMaxLength(4000);

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings(this);
        }
    }
}
