/*
 * Stores FmKennzeichnungsKontrollPosition in its own KENNZ_KONTROLL_POSITIONEN table, inherited
 * columns included. It sets length limits on the text properties and adds optional links to other
 * entities through nullable foreign-key columns. Two navigation properties stay out of the model
 * while their Fm-prefixed counterparts are stored, and the shared default mappings are applied
 * last.
 */
using MobileClientXT.Domain;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    public class FmKennzeichnungsKontrollPositionMapping : EntityTypeConfiguration<FmKennzeichnungsKontrollPosition>
    {
        public FmKennzeichnungsKontrollPositionMapping()
        {
            Map(m =>
            {
                // Inherited properties become columns of this table instead of a base-type table.
                m.MapInheritedProperties();
                m.ToTable("KENNZ_KONTROLL_POSITIONEN");
            });

            // These two are left unmapped, so only the FmSortimentsPosition and FmProbenahme links
            // below are stored.
            Ignore(e => e.SortimentsPosition);
            Ignore(e => e.Probenahme);

            Property(e => e.KontrollPunktId).HasMaxLength(32).IsRequired();
            Property(e => e.HandelsBezeichnung).HasMaxLength(256);
            Property(e => e.IdentPartie).HasMaxLength(64);
            Property(e => e.LiefernachweisNr).HasMaxLength(64);
            Property(e => e.Mhd).HasMaxLength(64);
            Property(e => e.InverkehrbringerId).HasMaxLength(32);
            Property(e => e.HerstellerCustomText).HasMaxLength(128);
            Property(e => e.InverkehrbringerCustomText).HasMaxLength(128);
            Property(e => e.IsNichtProduktbegleitend);

            // Each optional link is a nullable key column with no collection on the other side.
            HasOptional(e => e.FuttermittelArt).WithMany().Map(m => m.MapKey("CAT_FUTTERMITTELARTEN_ID"));
            HasOptional(e => e.Hersteller).WithMany().Map(m => m.MapKey("CAT_HERSTELLER_ID"));
            HasOptional(e => e.HerkunftsLand).WithMany().Map(m => m.MapKey("CAT_LAENDER_ID"));
            HasOptional(e => e.InverkehrbringerArt).WithMany().Map(m => m.MapKey("CAT_INVERKEHRBRINGERARTEN_ID"));

            HasOptional(e => e.FmSortimentsPosition).WithMany().Map(m => m.MapKey("SORTIMENTS_POSITIONEN_ID"));
            HasOptional(e => e.FmProbenahme).WithMany().Map(m => m.MapKey("FM_PROBENAHMEN_ID"));

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this, true);
        }
    }
}
