/*
 * Adds the index IX_PROBENPLAN_POSITIONEN_ID on the ID column of PROBENPLAN_POSITIONEN.
 */
using System;
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration
    
    [Migration( 20130320114658 )]
    public class Migration_20130320114658 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Create.Index( "IX_PROBENPLAN_POSITIONEN_ID" ).OnTable( "PROBENPLAN_POSITIONEN" ).OnColumn( "ID" );
        }

        #endregion

        #region public override void Down()

        /// <summary>
        /// Down makes no change, so the index remains after rolling back past this version.
        /// </summary>
        public override void Down()
        {   
        }

        #endregion
    }

    #endregion
}
