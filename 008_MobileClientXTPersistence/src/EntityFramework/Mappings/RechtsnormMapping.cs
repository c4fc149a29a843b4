/*
 * Maps Rechtsnorm to RECHTSNORMEN and sets maximum lengths on its string columns under their
 * default column names, then applies the shared domain mappings.
 */
using System;
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;

using MobileClientXT.Domain;
using MobileClientXT.Domain.Rechtsnormen;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
	public class RechtsnormMapping : EntityTypeConfiguration<Rechtsnorm>
	{
		public RechtsnormMapping ()
		{
			Map (m => {
				m.MapInheritedProperties ();
				m.ToTable ("RECHTSNORMEN");
			});

			// Unlike the Betrieb and Betriebsart mappings, ExternalId keeps its default column
			// name here, and there is no keep-list, so properties not configured below follow
			// Entity Framework conventions.
			Property (e => e.ExternalId).HasMaxLength (32);
			Property (e => e.Schluessel).HasMaxLength (32);
			Property (e => e.Key).HasMaxLength (128);
			Property (e => e.ParentKey).HasMaxLength (128);
			Property (e => e.Version).HasMaxLength (20);
			Property (e => e.Name).HasMaxLength (256);
			Property (e => e.ShortName).HasMaxLength (128);
			Property (e => e.AbkAmtlich).HasMaxLength (64);
			Property (e => e.AbkUeblich).HasMaxLength (64);

			this.AddDefaultDomainTypeMappings ();
		}
	}
}
