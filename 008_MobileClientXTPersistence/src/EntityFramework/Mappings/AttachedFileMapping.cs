/*
 * Maps AttachedFile to ATTACHED_FILES, including inherited properties. It limits the lengths of
 * the text columns, adds an optional document-type link, excludes OwnerInfo, and applies the
 * shared domain and transferable defaults.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External;
using System;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class AttachedFileMapping : EntityTypeConfiguration<AttachedFile>
  {
    public AttachedFileMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<AttachedFile>>) (m =>
      {
        m.MapInheritedProperties();
        m.ToTable("ATTACHED_FILES");
      }));
      this.Property((Expression<Func<AttachedFile, string>>) (e => e.FileName)).HasMaxLength(new int?(255));
      this.Property((Expression<Func<AttachedFile, string>>) (e => e.Remark)).HasMaxLength(new int?(2000));
      this.Property((Expression<Func<AttachedFile, string>>) (e => e.OwnerId)).HasMaxLength(new int?(32));
      // Uses the same CAT_DOKUMENTARTEN_ID column name as AttachedDocument. The column is nullable
      // because the link is HasOptional.
      this.HasOptional<DokumentArtCatalogEntry>((Expression<Func<AttachedFile, DokumentArtCatalogEntry>>) (e => e.DokumentArt)).WithMany().Map((Action<System.Data.Entity.ModelConfiguration.Configuration.ForeignKeyAssociationMappingConfiguration>) (m => m.MapKey("CAT_DOKUMENTARTEN_ID")));
      // OwnerInfo gets no column, so it is neither saved nor loaded and cannot appear in
      // LINQ-to-Entities queries.
      this.Ignore<TaetigkeitInfo>((Expression<Func<AttachedFile, TaetigkeitInfo>>) (e => e.OwnerInfo));
      DefaultEntityMappings.AddDefaultDomainTypeMappings<AttachedFile>((EntityTypeConfiguration<AttachedFile>) this, true);
      // Unlike the document mappings, this type also receives the transferable defaults, and they
      // are added after the domain defaults.
      DefaultEntityMappings.AddDefaultTransferableMappings<AttachedFile>((EntityTypeConfiguration<AttachedFile>) this, true);
    }
  }
}
