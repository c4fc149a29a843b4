/*
 * Maps RechtsnormText to RECHTSNORM_TEXTE, sets string lengths, and ties each text to one
 * Rechtsnorm through a RECHTSNORMEN_ID key column.
 */
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;

using MobileClientXT.Domain.Rechtsnormen;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
	public class RechtsnormTextMapping : EntityTypeConfiguration<RechtsnormText>
	{
		public RechtsnormTextMapping ()
		{
			Map (m => {
				m.MapInheritedProperties ();
				m.ToTable ("RECHTSNORM_TEXTE");
			});

            Property(e => e.ExternalId)
                .HasMaxLength(32);

			Property (e => e.Key)
				.HasMaxLength (128);

			Property (e => e.Name)
				.HasMaxLength (256);

			Property (e => e.ShortName)
				.HasMaxLength (128);

			Property (e => e.TextNummer)
				.HasMaxLength (50);

			Property (e => e.ParentKey)
				.HasMaxLength (128);

			// This is a required link with no inverse collection on Rechtsnorm. Its key column is
			// non-nullable, so a text cannot be saved without its Rechtsnorm.
			HasRequired(e => e.Rechtsnorm).WithMany()
				.Map(m => m.MapKey("RECHTSNORMEN_ID"));

			// Parent gets no column; ParentKey stays a stored string column of up to 128
			// characters.
			Ignore (e => e.Parent);

			this.AddDefaultDomainTypeMappings ();
		}
	}
}
