/*
 * Creates BETRIEBS_KONTROLLBEREICHE, whose rows point to rows in other tables through 32-character
 * ID strings. No foreign keys or indexes are declared for those links. Down drops the table.
 */
using MobileClientXT.Foundation;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20110415173900)]
	public class Migration_3 : FluentMigrator.Migration
	{
		public override void Up ()
		{
			Create.Table("BETRIEBS_KONTROLLBEREICHE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("BETRIEBE_ID")   	    .AsString(32).NotNullable()
				.WithColumn("CAT_ENTNAHMEPLATZARTEN_ID").AsString(32).NotNullable()
				.WithColumn("POS")		    .AsInt16()
				.WithColumn("NAME") 	    .AsString(255)		
				.WithColumn("DELETED")   		.AsInt16()		
				.WithDefaultValue( 0 )
				.WithColumn("CREATED_ON")    	.AsDateTime()
				.WithColumn("UPDATED_ON")    	.AsDateTime();
		}

		public override void Down ()
		{
			Delete.Table("BETRIEBS_KONTROLLBEREICHE");
		}
	}
}
