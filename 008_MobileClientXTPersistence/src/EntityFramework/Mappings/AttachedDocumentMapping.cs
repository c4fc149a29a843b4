/*
 * Maps AttachedDocument to ATTACHED_DOCUMENTS, with inherited properties stored in that table. It
 * sets lengths for the text columns, stores Class in DOCUMENT_CLASS, and links an optional
 * document-type catalog entry through CAT_DOKUMENTARTEN_ID before applying the shared domain
 * defaults.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using System;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class AttachedDocumentMapping : EntityTypeConfiguration<AttachedDocument>
  {
    public AttachedDocumentMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<AttachedDocument>>) (m =>
      {
        m.MapInheritedProperties();
        m.ToTable("ATTACHED_DOCUMENTS");
      }));
      // Length limits become column sizes, and DbContext validation rejects longer strings on
      // save. For example, a 65-character Name fails against the limit of 64.
      this.Property((Expression<Func<AttachedDocument, string>>) (e => e.Name)).HasMaxLength(new int?(64));
      this.Property((Expression<Func<AttachedDocument, string>>) (e => e.Remark)).HasMaxLength(new int?(2000));
      this.Property<AttachedDocumentClass>((Expression<Func<AttachedDocument, AttachedDocumentClass>>) (e => e.Class)).HasColumnName("DOCUMENT_CLASS");
      this.Property((Expression<Func<AttachedDocument, string>>) (e => e.SourceExtension)).HasMaxLength(new int?(64));
      this.Property((Expression<Func<AttachedDocument, string>>) (e => e.OwnerId)).HasMaxLength(new int?(32));
      // HasOptional leaves CAT_DOKUMENTARTEN_ID nullable. WithMany() without an argument gives the
      // catalog entry no collection pointing back to documents.
      this.HasOptional<DokumentArtCatalogEntry>((Expression<Func<AttachedDocument, DokumentArtCatalogEntry>>) (e => e.DokumentArt)).WithMany().Map((Action<System.Data.Entity.ModelConfiguration.Configuration.ForeignKeyAssociationMappingConfiguration>) (m => m.MapKey("CAT_DOKUMENTARTEN_ID")));
      DefaultEntityMappings.AddDefaultDomainTypeMappings<AttachedDocument>((EntityTypeConfiguration<AttachedDocument>) this, true);
    }
  }
}
