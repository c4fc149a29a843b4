/*
 * Maps RechtsnormTextVerstoss to RECHTSNORM_VERSTOESSE, including inherited properties. It limits
 * the lengths of its string columns, stores ExternalId in EXTERNAL_ID, and requires a link to a
 * KontrollPunkte catalog entry before applying the shared domain defaults.
 */
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Rechtsnormen;
using System;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class RechtsnormTextVerstossMapping : EntityTypeConfiguration<RechtsnormTextVerstoss>
  {
    public RechtsnormTextVerstossMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<RechtsnormTextVerstoss>>) (m =>
      {
        m.MapInheritedProperties();
        m.ToTable("RECHTSNORM_VERSTOESSE");
      }));
      this.Property((Expression<Func<RechtsnormTextVerstoss, string>>) (e => e.ExternalId)).HasColumnName("EXTERNAL_ID").HasMaxLength(new int?(32));
      this.Property((Expression<Func<RechtsnormTextVerstoss, string>>) (e => e.Key)).HasMaxLength(new int?(128));
      // RechtsnormTextId is a plain 32-character string column rather than a mapped relation, so
      // this mapping gives it no foreign-key constraint.
      this.Property((Expression<Func<RechtsnormTextVerstoss, string>>) (e => e.RechtsnormTextId)).HasMaxLength(new int?(32));
      // Because the link is required, CAT_KONTROLLPUNKTE_ID is non-nullable and every row needs a
      // catalog entry. WithMany() gives the entry no collection pointing back.
      this.HasRequired<KontrollPunkteCatalogEntry>((Expression<Func<RechtsnormTextVerstoss, KontrollPunkteCatalogEntry>>) (e => e.KontrollPunkt)).WithMany().Map((Action<System.Data.Entity.ModelConfiguration.Configuration.ForeignKeyAssociationMappingConfiguration>) (m => m.MapKey("CAT_KONTROLLPUNKTE_ID")));
      DefaultEntityMappings.AddDefaultDomainTypeMappings<RechtsnormTextVerstoss>((EntityTypeConfiguration<RechtsnormTextVerstoss>) this, true);
    }
  }
}
