/*
 * Registers the lowest-numbered migration here; Up and Down both leave the schema unchanged.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20110101000000)]
    public class Migration_1 : FluentMigrator.Migration
    {
        public override void Up() { }
        public override void Down() { }
    }
}
