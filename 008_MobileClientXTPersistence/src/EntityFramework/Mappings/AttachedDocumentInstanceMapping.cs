/*
 * Maps AttachedDocumentInstance to ATTACHED_DOCUMENT_INSTANCES. Inherited properties go into that
 * same table. Each instance links to one AttachedDocument through the ATTACHED_DOCUMENTS_ID
 * column, and that document's Instances collection is the other side of the link.
 */
using MobileClientXT.Domain;
using System;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class AttachedDocumentInstanceMapping : EntityTypeConfiguration<AttachedDocumentInstance>
  {
    public AttachedDocumentInstanceMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<AttachedDocumentInstance>>) (m =>
      {
        m.MapInheritedProperties();
        m.ToTable("ATTACHED_DOCUMENT_INSTANCES");
      }));
      // HasRequired makes the foreign key non-nullable, so an instance cannot be saved without an
      // AttachedDocument. MapKey names the column without needing a key property on the entity.
      this.HasRequired<AttachedDocument>((Expression<Func<AttachedDocumentInstance, AttachedDocument>>) (e => e.AttachedDocument)).WithMany((Expression<Func<AttachedDocument, System.Collections.Generic.ICollection<AttachedDocumentInstance>>>) (at => at.Instances)).Map((Action<System.Data.Entity.ModelConfiguration.Configuration.ForeignKeyAssociationMappingConfiguration>) (m => m.MapKey("ATTACHED_DOCUMENTS_ID")));
      DefaultEntityMappings.AddDefaultDomainTypeMappings<AttachedDocumentInstance>((EntityTypeConfiguration<AttachedDocumentInstance>) this, true);
    }
  }
}
