/*
 * Maps VeaTopTenCatalogEntry to table CAT_KPA_TOP_TEN and stores two parent ids under explicit
 * column names. It then applies the shared domain and catalog-entry mappings, flagged as external.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class VeaTopTenCatalogEntryMapping : EntityTypeConfiguration<VeaTopTenCatalogEntry>
    {
        public VeaTopTenCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_KPA_TOP_TEN");

            // обратная ссылка на котнрольный пункт (родителя)
            this.Property(p => p.KontrollBereichExternalId).HasColumnName("KONTROLLBEREICH_EXTERNAL_ID");
            // Both parent ids are plain scalar columns, not foreign-key relationships, so the
            // database does not check that the referenced parent exists.
            this.Property(p => p.KontrollpunktExternalId).HasColumnName("KONTROLLPUNKT_EXTERNAL_ID");

            // простые данные справочника, остальные - в базовом типе
            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
