/*
 * Maps RechtsnormTextVerweis to RECHTSNORM_VERWEISE, including inherited properties. It sets up
 * EXTERNAL_ID, length-capped name and key columns, and a required Rechtsnorm link through
 * RECHTSNORMEN_ID, and excludes two properties from storage.
 */
using MobileClientXT.Domain.Rechtsnormen;
using System;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class RechtsnormTextVerweisMapping : EntityTypeConfiguration<RechtsnormTextVerweis>
  {
    public RechtsnormTextVerweisMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<RechtsnormTextVerweis>>) (m =>
      {
        m.MapInheritedProperties();
        m.ToTable("RECHTSNORM_VERWEISE");
      }));
      this.Property((Expression<Func<RechtsnormTextVerweis, string>>) (e => e.ExternalId)).HasColumnName("EXTERNAL_ID").HasMaxLength(new int?(32));
      this.Property((Expression<Func<RechtsnormTextVerweis, string>>) (e => e.Name)).HasMaxLength(new int?(128));
      // SourceKey and DestKey are plain strings of up to 128 characters, and this mapping defines
      // no relation between them.
      this.Property((Expression<Func<RechtsnormTextVerweis, string>>) (e => e.SourceKey)).HasMaxLength(new int?(128));
      this.Property((Expression<Func<RechtsnormTextVerweis, string>>) (e => e.DestKey)).HasMaxLength(new int?(128));
      // HasRequired makes RECHTSNORMEN_ID non-nullable. WithMany() without an argument leaves
      // Rechtsnorm with no collection of these rows.
      this.HasRequired<Rechtsnorm>((Expression<Func<RechtsnormTextVerweis, Rechtsnorm>>) (e => e.Rechtsnorm)).WithMany().Map((Action<System.Data.Entity.ModelConfiguration.Configuration.ForeignKeyAssociationMappingConfiguration>) (m => m.MapKey("RECHTSNORMEN_ID")));
      // IsOwi and KeyInfo get no columns, so their values are not persisted and cannot be used in
      // LINQ-to-Entities queries.
      this.Ignore<bool>((Expression<Func<RechtsnormTextVerweis, bool>>) (e => e.IsOwi));
      this.Ignore<string>((Expression<Func<RechtsnormTextVerweis, string>>) (e => e.KeyInfo));
      DefaultEntityMappings.AddDefaultDomainTypeMappings<RechtsnormTextVerweis>((EntityTypeConfiguration<RechtsnormTextVerweis>) this, true);
    }
  }
}
