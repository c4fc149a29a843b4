/*
 * Stores HygTeilProbenahme in its own HYG_TEIL_PROBENAHMEN table with inherited columns, a number,
 * an EntnahmeOrt of up to 128 characters and optional links, then applies the shared default
 * mappings.
 */
using MobileClientXT.Domain;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    public class HygTeilprobenahmeMapping : EntityTypeConfiguration<HygTeilProbenahme>
    {
        public HygTeilprobenahmeMapping()
        {
            Map(m =>
            {
                m.MapInheritedProperties();
                m.ToTable("HYG_TEIL_PROBENAHMEN");
            });

            Property(e => e.Nummer);
            HasOptional(e => e.Material).WithMany().Map(m => m.MapKey("CAT_MATERIAL_ID"));
            // Abteilung is stored through the BETRIEBS_KONTROLLBEREICHE_ID key column, whose name
            // does not follow the property name.
            HasOptional(e => e.Abteilung).WithMany().Map(m => m.MapKey("BETRIEBS_KONTROLLBEREICHE_ID"));
            Property(e => e.EntnahmeOrt).HasMaxLength(128);
            HasOptional(e => e.Tierart).WithMany().Map(m => m.MapKey("CAT_TIERART_ID"));
            
            DefaultEntityMappings.AddDefaultDomainTypeMappings(this, true);
        }
    }
}
