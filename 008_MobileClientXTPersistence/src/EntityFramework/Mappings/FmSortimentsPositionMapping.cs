/*
 * Maps FmSortimentsPosition to SORTIMENTS_POSITIONEN. It leaves three properties out and bounds
 * string lengths. Each position is linked to one Betrieb and to at most one FuttermittelArt by key
 * columns. Its four collections are stored in separate join tables keyed by
 * SORTIMENTS_POSITIONEN_ID. Like the other mappings, the class is exported through MEF and ends
 * with AddDefaultDomainTypeMappings.
 */
using MobileClientXT.Domain;
using System.ComponentModel.Composition;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    [Export(typeof(IFluentEntityTypeConfiguration))]
    public class FmSortimentsPositionMapping : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<FmSortimentsPosition>
    {
        public FmSortimentsPositionMapping()
        {
            this.Map(m =>
                {
                    m.MapInheritedProperties();
                    m.ToTable("SORTIMENTS_POSITIONEN");
                });

            // Ignored properties get no column and are neither loaded nor saved, so their values
            // do not survive a round trip through the database.
            this.Ignore(e => e.IsEdit);
            this.Ignore(e => e.Touched);
            this.Ignore(e => e.IsZusatzStoffeEnabled);

            // Id is limited to 32 characters and is required, so its column is NOT NULL.
            this.Property(e => e.Id).HasMaxLength(32).IsRequired();
            this.Property(e => e.ExternalId).HasMaxLength(32);
            this.Property(e => e.Bezeichnung).HasMaxLength(128);
            this.Property(e => e.Menge).HasMaxLength(128);
            this.Property(e => e.Bemerkung).HasMaxLength(2000);

            this.HasRequired(e => e.Betrieb)
                .WithMany()
                .Map(m => m.MapKey("BETRIEBE_ID"));

            // HasOptional makes CAT_FUTTERMITTELARTEN_ID nullable, unlike the required BETRIEBE_ID
            // above.
            this.HasOptional(e => e.FuttermittelArt)
                .WithMany()
                .Map(m => m.MapKey("CAT_FUTTERMITTELARTEN_ID"));

            // many to many relations

            this.HasMany(e => e.Betriebsarten)
                .WithMany()
                .Map(m =>
                {
                    // The left key refers to this position and the right key to the Betriebsart,
                    // so swapping them would point each column at the wrong table.
                    var l = m.MapLeftKey("SORTIMENTS_POSITIONEN_ID");
                    l.MapRightKey("BETRIEBSART_ID")
                        .ToTable("SORT_POS_BETRIEBSART");
                });

            this.HasMany(e => e.Zusatzstoffe)
                .WithMany()
                .Map(m =>
                {
                    var l = m.MapLeftKey("SORTIMENTS_POSITIONEN_ID");
                    l.MapRightKey("CAT_ZUSATZSTOFFE_ID")
                        .ToTable("SORT_POS_CAT_ZUSATZSTOFFE");
                });

            this.HasMany(e => e.Tierarten)
                .WithMany()
                .Map(m =>
                {
                    var l = m.MapLeftKey("SORTIMENTS_POSITIONEN_ID");
                    l.MapRightKey("CAT_TIERARTEN_ID")
                        .ToTable("SORT_POS_CAT_TIERARTEN");
                });

            this.HasMany(e => e.Herkunftslaender)
                .WithMany()
                .Map(m =>
                {
                    var l = m.MapLeftKey("SORTIMENTS_POSITIONEN_ID");
                    l.MapRightKey("CAT_LAENDER_ID")
                        .ToTable("SORT_POS_CAT_LAENDER");
                });

            this.AddDefaultDomainTypeMappings(false);
        }
    }
}
