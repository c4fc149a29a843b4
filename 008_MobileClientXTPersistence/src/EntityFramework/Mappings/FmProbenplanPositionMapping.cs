/*
 * Maps FmProbenplanPosition to FM_PROBENPLAN_POSITIONEN and passes only Id to
 * DefaultEntityMappings.IgnoreAllBut before the shared AddDefaultDomainTypeMappings call.
 */
using MobileClientXT.Domain;
using System.ComponentModel.Composition;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    [Export(typeof(IFluentEntityTypeConfiguration))]
    public class FmProbenplanPositionMapping : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<FmProbenplanPosition>
    {
        public FmProbenplanPositionMapping()
        {
            this.Map(m =>
            {
                // MapInheritedProperties puts the columns of inherited properties in this table
                // too, rather than in a table for the base type.
                m.MapInheritedProperties();
                m.ToTable("FM_PROBENPLAN_POSITIONEN");
            });

            DefaultEntityMappings.IgnoreAllBut(this, e => e.Id);

            this.AddDefaultDomainTypeMappings(true);
        }
    }
}
