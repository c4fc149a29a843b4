/*
 * Adds a nullable binary blob THUMBNAIL column, with a segment size of 256, to
 * ATTACHED_DOCUMENT_INSTANCES.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {

	[Migration(20150923092742)]
	public class Migration20150923092742 : FluentMigrator.Migration {

		public override void Up() {

			Alter.Table("ATTACHED_DOCUMENT_INSTANCES")
				.AddColumn("THUMBNAIL").AsCustom("BLOB SUB_TYPE BINARY SEGMENT SIZE 256");

		}

		public override void Down() {

		}


	}

}
