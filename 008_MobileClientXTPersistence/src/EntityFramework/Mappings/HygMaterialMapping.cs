/*
 * Stores HygMaterial in its own HYG_MATERIAL table with inherited columns, optional Material and
 * Tierart links and a count, then applies the shared default mappings.
 */
using MobileClientXT.Domain;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    public class HygMaterialMapping : EntityTypeConfiguration<HygMaterial>
    {
        public HygMaterialMapping()
        {
            Map(m =>
            {
                m.MapInheritedProperties();
                m.ToTable("HYG_MATERIAL");
            });

            HasOptional(e => e.Material).WithMany().Map(m => m.MapKey("C_MATERIAL_ID"));
            HasOptional(e => e.Tierart).WithMany().Map(m => m.MapKey("C_TIERART_ID"));
            Property(e => e.Anzahl);
            // Overrides the column name Entity Framework would derive from the property name.
            Property(e => e.Vorbelegung).HasColumnName("IS_VORBELEGUNG");

            
            DefaultEntityMappings.AddDefaultDomainTypeMappings(this, true);
        }
    }
}
