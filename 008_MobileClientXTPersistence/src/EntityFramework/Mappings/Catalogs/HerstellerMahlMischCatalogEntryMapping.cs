/*
 * Maps the mill and mixer manufacturer catalog entry to table CAT_HERSTELLER_MAHL_MISCH. It uses
 * the same ignored property, column name and address length limits as the CAT_HERSTELLER mapping,
 * followed by the shared domain and catalog mappings.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class HerstellerMahlMischCatalogEntryMapping : EntityTypeConfiguration<HerstellerMahlMischCatalogEntry>
    {
        public HerstellerMahlMischCatalogEntryMapping()
        {
            Map(m => { m.MapInheritedProperties(); });

            ToTable("CAT_HERSTELLER_MAHL_MISCH");

            // Zusatzbezeichnung has no column here, so any value it holds is lost on save.
            Ignore(p => p.Zusatzbezeichnung);

            // Stored as HERSTELLER_NUMMER, up to 64 characters, the same as in CAT_HERSTELLER.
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
