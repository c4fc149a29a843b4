/*
 * Entity Framework configuration that stores FmUntersuchungsAuftragsPosition, together with its
 * inherited properties, in UNTERSUCHUNGSAUFTRAGSPOSITIONEN. Three properties are left out, and two
 * required references are bound to foreign key columns.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;


namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    public class FmUntersuchungsAuftragsPositionMapping : EntityTypeConfiguration<FmUntersuchungsAuftragsPosition>

    {

        public FmUntersuchungsAuftragsPositionMapping()
        {
            Map(m =>
            {
                // Puts the base class properties into this same table instead of a separate one.
                m.MapInheritedProperties();

                m.ToTable("UNTERSUCHUNGSAUFTRAGSPOSITIONEN");
            });

            //prevents from mapping
            Ignore(e => e.SollOpen);
            Ignore(e => e.Parameter);
            Ignore(e => e.ProbenPlanPosition);

            // WithMany() without an argument declares no collection on the other side; the foreign
            // key exists only as a column, not as a property.
            HasRequired(e => e.FmProbenPlanPosition).WithMany().Map(m => { m.MapKey("PROBENPLAN_POSITION_ID"); });
            HasRequired(e => e.Untersuchung).WithMany().Map(m => { m.MapKey("CAT_UNTERSUCHUNGSAUFTRAG_ID"); });


            DefaultEntityMappings.AddDefaultDomainTypeMappings(this);
        }
    }
}
