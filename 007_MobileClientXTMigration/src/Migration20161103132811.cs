using FluentMigrator;

namespace MobileClientXT.Migration {
  /// <summary>
  /// The migration number is the version FluentMigrator records and orders by; it must stay unique
  /// and increasing.
  /// </summary>
  [Migration(20161103132811)]
  public class Migration20161103132811 : FluentMigrator.Migration {

    /// <summary>
    /// Executes the routines applied if the migration are going to be migrated
    /// </summary>
    public override void Up() {
      Alter.Table("ATTACHED_FILES").AddColumn("IS_USAGE_IN_REPORT").AsInt16().WithDefaultValue(0);
      // The default only applies to rows inserted later, so existing rows are set to 0 explicitly
      // here rather than left null.
      Execute.Sql("UPDATE ATTACHED_FILES SET IS_USAGE_IN_REPORT = 0");
    }

    public override void Down() {
    }
  }
}
