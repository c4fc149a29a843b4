/*
 * Maps FmProbenahmeTierart to FM_EINMISCHQUOTEN and links each row to one Tierart and one
 * FmProbenahme through named key columns that have no matching property on the entity.
 */
using MobileClientXT.Domain;
using System;
using System.ComponentModel.Composition;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    [Export(typeof(IFluentEntityTypeConfiguration))]
    public class FmProbenahmeTierartMapping : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<FmProbenahmeTierart>
    {
        public FmProbenahmeTierartMapping()
        {
            this.Map(m =>
            {
                m.MapInheritedProperties();
                m.ToTable("FM_EINMISCHQUOTEN");
            });

            // HasRequired makes the key column non-nullable, and WithMany with no argument gives
            // Tierart no collection back to these rows.
            this.HasRequired(e => e.Tierart).WithMany().Map(m => m.MapKey(new String[] { "CAT_TIERARTEN_ID" }));
            this.HasRequired(e => e.FmProbenahme).WithMany().Map(m => m.MapKey(new String[] { "FM_PROBENAHMEN_ID" }));
      
            this.AddDefaultDomainTypeMappings(true);
        }
    }
}
