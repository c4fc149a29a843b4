/*
 * Tells Entity Framework how to store WeitereTaetigkeit in WEITERE_TAETIGKEITEN, together with its
 * inherited base-class properties. Length limits and explicit column names shape the scalar
 * columns, and single references become nullable foreign key columns. Catalog and staff
 * collections are kept in separate link tables, while the signature, attachments and caption stay
 * out of the database.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
  public class WeitereTaetigkeitMapping : EntityTypeConfiguration<WeitereTaetigkeit>
  {
    public WeitereTaetigkeitMapping()
    {
      this.Map(m =>
             {
               m.MapInheritedProperties();
             }
      );


      // The table is named outside the Map call above, which only includes the inherited
      // properties.
      ToTable("WEITERE_TAETIGKEITEN");

      Property(e => e.Bezeichnung).HasMaxLength(256);
      Property(e => e.Beschreibung).HasMaxLength(2000);

      Property(e => e.UeberwacherNachname).HasMaxLength((128)).HasColumnName("UEBERWACHERNACHNAME");
      Property(e => e.UeberwacherVorname).HasMaxLength((128)).HasColumnName("UEBERWACHERVORNAME");

      Property(e => e.Aktenzeichen).HasMaxLength(64);
      // The column name differs from the property name, so renaming the property leaves the schema
      // unchanged.
      Property(e => e.IsSignatureProvided).HasColumnName("IS_UNTERSCHRIEBEN");

      // Each optional reference becomes a nullable foreign key column, and the target types get no
      // collection back to this entity.
      HasOptional(e => e.Betrieb).WithMany().Map(m => m.MapKey("BETRIEBE_ID"));
      HasOptional(e => e.WeitereTaetigkeitArt).WithMany().Map(m => m.MapKey("CAT_WT_ARTEN_ID"));
      HasOptional(e => e.Betriebsart).WithMany().Map(m => m.MapKey("BETRIEBSARTEN_ID"));

      HasOptional(e => e.Account).WithMany().Map(m => m.MapKey("ACCOUNTS_ID"));

      // Two separate keys to the same staff type let the responsible person and the person present
      // differ, and either one may be empty.
      HasOptional<BetriebsPersonal>(e => e.Verantwortlicher).WithMany().Map(m => m.MapKey("BP_VERANTWORTLICHER_ID"));
      HasOptional<BetriebsPersonal>(e => e.Anwesender).WithMany().Map(m => m.MapKey("BP_ANWESENDER_ID"));

      // This many-to-many relation has no inverse side. The link table holds one row per pair,
      // with the left key pointing to this entity and the right key to the catalog entry.
      this.HasMany<BehoerdenPersonalCatalogEntry>(e => e.BehoerdenPersonalList)
          .WithMany()
          .Map(c =>
               {
                 c.ToTable("WT_CAT_BEHPERSONAL");
                 c.MapLeftKey("WEITERE_TAETIGKEITEN_ID");
                 c.MapRightKey("CAT_BEHOERDEN_PERSONAL_ID");
               });

      this.HasMany<MerkblaetterCatalogEntry>(e => e.Merkblaetter)
          .WithMany()
          .Map(c =>
               {
                 c.ToTable("WT_CAT_MERKBLAETTER");
                 c.MapLeftKey("WEITERE_TAETIGKEITEN_ID");
                 c.MapRightKey("CAT_MERKBLAETTER_ID");
               });

      this.HasMany(e => e.BetriebsPersonalList)
          .WithMany()
          .Map(c =>
               {
                 c.ToTable("WT_BETRIEBSPERSONAL");
                 c.MapLeftKey("WEITERE_TAETIGKEITEN_ID");
                 c.MapRightKey("BETRIEBSPERSONAL_ID");
               });

      this.HasMany(e => e.BetriebsPersonalList)
          .WithMany()
          .Map(c =>
               {
                 c.ToTable("WT_BETRIEBSPERSONAL");
                 c.MapLeftKey("WEITERE_TAETIGKEITEN_ID");
                 c.MapRightKey("BETRIEBSPERSONAL_ID");
               });

      Property(e => e.BauVorhaben).HasMaxLength(128);
      Property(e => e.BauHerr).HasMaxLength(128);
      Property(e => e.BauOrt).HasMaxLength(128);
      Property(e => e.AktenzeichenBauAmt).HasMaxLength(64);

      // Ignored properties live only in memory and are never read from or written to the table.
      Ignore(c => c.GivenSignature);
      Ignore(a => a.AttachedDocuments);
      Ignore(e => e.AttachedImages);

      Ignore(c => c.Caption);

      DefaultEntityMappings.AddDefaultDomainTypeMappings(this);

      DefaultEntityMappings.AddDefaultTransferableMappings(this);
    }
  }
}
