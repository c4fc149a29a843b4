/*
 * Tells Entity Framework how to store NrkpMaterial. Inherited base-class properties go into the
 * NRKP_MATERIAL table, and the material, container and unit catalog entries are linked through
 * nullable foreign key columns.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class NrkpMaterialMapping : EntityTypeConfiguration<NrkpMaterial>
  {
    public NrkpMaterialMapping()
    {
      this.Map(m =>
             {
               m.MapInheritedProperties();
               m.ToTable("NRKP_MATERIAL");
             }
      );

      // WithMany() with no argument gives catalog entries no collection back to materials, and
      // MapKey names a column that has no property on the entity.
      HasOptional<NrkpMaterialCatalogEntry>(e => e.Material).WithMany().Map(m => m.MapKey("CAT_MATERIAL_ID"));

      Property(e => e.Bemerkung);
      Property(e => e.Anzahl);

      HasOptional<GebindeCatalogEntry>(e => e.Gebinde).WithMany().Map(m => m.MapKey("C_GEBINDE_ID"));

      Property(e => e.IsMengeCa).HasColumnName("MENGE_CA");
      Property(e => e.Menge);

      HasOptional<EinheitenCatalogEntry>(e => e.MengenEinheit).WithMany().Map(m => m.MapKey("C_EINHEIT_ID"));

      DefaultEntityMappings.AddDefaultDomainTypeMappings(this);
    }
  }
}
