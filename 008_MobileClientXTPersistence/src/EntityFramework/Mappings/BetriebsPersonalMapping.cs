/*
 * Configures how Entity Framework stores BetriebsPersonal in the BETRIEBSPERSONAL table, with its
 * inherited properties in the same table as its own. The constructor first passes
 * DefaultEntityMappings the list of properties it keeps. It then sets length limits and column
 * names for the text fields, and last applies the shared domain-type settings. All settings are
 * made in the constructor.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    public class BetriebsPersonalMapping : EntityTypeConfiguration<BetriebsPersonal>
    {
        public BetriebsPersonalMapping()
        {
            // Inherited properties get columns in this entity's own table rather than in a table
            // shared with the base type.
            Map(m => m.MapInheritedProperties());
            ToTable("BETRIEBSPERSONAL");
            // The list holds Id, Deleted and every property configured below, one entry each, so a
            // property added to the configuration should appear in both places.
            DefaultEntityMappings.IgnoreAllBut<BetriebsPersonal>(this,
                e => e.Id,
                e => e.Deleted,
                e => e.Anrede,
                e => e.Titel,
                e => e.Vorname,
                e => e.NamensVorsatz,
                e => e.Nachname,
                e => e.NamensZusatz,
                e => e.Telefon,
                e => e.Telefax,
                e => e.Mobil,
                e => e.Email,
                e => e.Geburtsdatum,
                e => e.Geburtsort,
                e => e.Strasse,
                e => e.Hausnummer,
                e => e.Plz,
                e => e.Ort,
                e => e.ExternalId);

            // Primitive Properties
            Property(e => e.Anrede)
                .HasMaxLength(48);

            Property(e => e.Titel)
                .HasMaxLength(48);

            Property(e => e.Vorname)
                .HasMaxLength(128);

            // Only NamensVorsatz, NamensZusatz and ExternalId name their columns here
            // (NAME_VORSATZ, NAME_ZUSATZ, EXTERNALID); the other properties set no column name in
            // this class.
            Property(e => e.NamensVorsatz)
                .HasColumnName("NAME_VORSATZ")
                .HasMaxLength(20);

            Property(e => e.Nachname)
                .HasMaxLength(128);

            Property(e => e.NamensZusatz)
                .HasColumnName("NAME_ZUSATZ")
                .HasMaxLength(20);

            Property(e => e.Telefon)
                .HasMaxLength(128);

            Property(e => e.Telefax)
                .HasMaxLength(128);

            Property(e => e.Mobil)
                .HasMaxLength(128);

            Property(e => e.Email)
                .HasMaxLength(128);

            // Geburtsdatum gets no length limit or column name, so it is listed here with default
            // settings only.
            Property(e => e.Geburtsdatum);

            Property(e => e.Geburtsort)
                .HasMaxLength(60);

            Property(e => e.Strasse)
                .HasMaxLength(50);

            Property(e => e.Hausnummer)
                .HasMaxLength(20);

            Property(e => e.Plz)
                .HasMaxLength(10);

            Property(e => e.Ort)
                .HasMaxLength(50);

            Property(e => e.ExternalId)
                .HasColumnName("EXTERNALID")
                .HasMaxLength(32);

            // Database-generated Properties
            DefaultEntityMappings.AddDefaultDomainTypeMappings<BetriebsPersonal>(this);
        }
    }
}
