/*
 * Maps LieferantCatalogEntry to its own table and leaves one property out of persistence. It
 * renames the supplier number column and caps the length of the number and address columns, then
 * applies the shared mappings flagged as external.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class LieferantCatalogEntryMapping : EntityTypeConfiguration<LieferantCatalogEntry>
    {
        public LieferantCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_LIEFERANTEN");

            // This property gets no column, so values set on it are not saved.
            this.Ignore(p => p.Zusatzbezeichnung);

            this.Property(p => p.LieferantNr).HasColumnName("LIEFERANT_NUMMER").HasMaxLength(64);

            // Strings longer than these limits fail Entity Framework validation on save, and
            // changing a limit also changes the column size in the schema.
            this.Property(p => p.Strasse).HasMaxLength(64);
            this.Property(p => p.Hausnummer).HasMaxLength(32);
            this.Property(p => p.Plz).HasMaxLength(32);
            this.Property(p => p.Ort).HasMaxLength(96);
            this.Property(p => p.Ortsteil).HasMaxLength(64);
            this.Property(p => p.Land).HasMaxLength(64);

            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
