/*
 * Configures Entity Framework to store Account in the ACCOUNTS table, passes only Id to the shared
 * IgnoreAllBut helper, and caps Id at 32 characters.
 */
using MobileClientXT.Domain;
using System;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class AccountMapping : EntityTypeConfiguration<Account>
  {
    public AccountMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<Account>>) (e => e.ToTable("ACCOUNTS")));
      DefaultEntityMappings.IgnoreAllBut<Account>((EntityTypeConfiguration<Account>) this, new Expression<Func<Account, object>>[1]
      {
        e => (object) e.Id
      });
      // With the length limit, Id becomes a 32-character column.
      this.Property((Expression<Func<Account, string>>) (eb => eb.Id)).HasMaxLength(new int?(32));
    }
  }
}
