/*
 * Configures how Entity Framework stores FmProbenahme in the FM_PROBENAHMEN table. The class is
 * exported through MEF as an IFluentEntityTypeConfiguration so that a container can collect it
 * together with the other mappings.
 */
using MobileClientXT.Domain;
using System.ComponentModel.Composition;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    [Export(typeof(IFluentEntityTypeConfiguration))]
    public class FmProbenahmeMapping : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<FmProbenahme>
    {
        public FmProbenahmeMapping()
        {
            this.Map(m =>
            {
                m.MapInheritedProperties();
                m.ToTable("FM_PROBENAHMEN");
            });

            DefaultEntityMappings.IgnoreAllBut(this, p => p.Id, p => p.Nummer, p => p.Bezeichnung);

            // Nummer is stored in the column NR and is limited to 50 characters.
            this.Property(e => e.Nummer)
                .HasMaxLength(50)
                .HasColumnName("NR");
        
            this.Property(e => e.Bezeichnung)
                .HasMaxLength(256);

            this.Ignore(c => c.Caption);

            this.AddDefaultDomainTypeMappings(true);
        }
    }
}
