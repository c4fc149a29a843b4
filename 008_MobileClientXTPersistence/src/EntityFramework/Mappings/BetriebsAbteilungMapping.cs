/*
 * Maps BetriebsAbteilung to BETRIEBS_KONTROLLBEREICHE, including inherited properties. It passes
 * only Id to IgnoreAllBut and then adds the shared domain defaults.
 */
using MobileClientXT.Domain;
using System;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class BetriebsAbteilungMapping : EntityTypeConfiguration<BetriebsAbteilung>
  {
    public BetriebsAbteilungMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<BetriebsAbteilung>>) (m =>
      {
        m.MapInheritedProperties();
        m.ToTable("BETRIEBS_KONTROLLBEREICHE");
      }));
      DefaultEntityMappings.IgnoreAllBut<BetriebsAbteilung>((EntityTypeConfiguration<BetriebsAbteilung>) this, new Expression<Func<BetriebsAbteilung, object>>[1]
      {
        e => e.Id
      });
      // Called after IgnoreAllBut. Both helpers act on this same configuration, so keep this order
      // when adding further calls.
      DefaultEntityMappings.AddDefaultDomainTypeMappings<BetriebsAbteilung>((EntityTypeConfiguration<BetriebsAbteilung>) this, true);
    }
  }
}
