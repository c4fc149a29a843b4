/*
 * Maps the manufacturer catalog entry to table CAT_HERSTELLER, with inherited properties copied
 * into the same table. Address columns get length limits, and the shared domain and catalog
 * mappings are applied after them.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class HerstellerCatalogEntryMapping : EntityTypeConfiguration<HerstellerCatalogEntry>
    {
        public HerstellerCatalogEntryMapping()
        {
            Map(m => { m.MapInheritedProperties(); });

            ToTable("CAT_HERSTELLER");

            // Zusatzbezeichnung gets no column, so Entity Framework neither saves nor loads it.
            Ignore(p => p.Zusatzbezeichnung);

            // The property name is not used as the column name; the value goes to
            // HERSTELLER_NUMMER, up to 64 characters.
            Property(p => p.HerstellerNr).HasColumnName("HERSTELLER_NUMMER").HasMaxLength(64);
            Property(p => p.Strasse).HasMaxLength(64);
            Property(p => p.Hausnummer).HasMaxLength(32);
            Property(p => p.Plz).HasMaxLength(32);
            Property(p => p.Ort).HasMaxLength(96);
            Property(p => p.Ortsteil).HasMaxLength(64);
            Property(p => p.Land).HasMaxLength(64);

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings(this);
        }
    }
}
