/*
 * Sets up a two-level node catalogue on a Firebird database. CAT_KPA_ROOT_NODES holds root
 * entries, and CAT_KPA_TREE_NODES holds nodes that refer to a parent through PARENT_NODE_ID and to
 * a root through ROOT_NODE_ID. Two link tables attach tree nodes to CAT_KONTROLLPUNKTE rows and
 * root nodes to CAT_ENTNAHMEPLATZARTEN rows. A stored procedure removes a root together with its
 * tree nodes. CAT_KONTROLLPUNKTE and CAT_ENTNAHMEPLATZARTEN must already exist before this
 * migration runs.
 */
using FluentMigrator;
using System;
using System.Linq;

namespace MobileClientXT.Migration
{
    [Migration(20150226153513)]
    public class Migration20150226153513 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // POS defaults to -1 and DELETED defaults to 0 when an insert leaves them out, while
            // CODE and EXTERNALID must always be supplied.
            Create.Table("CAT_KPA_ROOT_NODES")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                ;

            // Calling Create.Index() without a name lets FluentMigrator generate the index name,
            // unlike the named EXTERNALID index below it.
            Create.Index()
                .OnTable("CAT_KPA_ROOT_NODES")
                .OnColumn("CODE");

            Create.Index("IX_CAT_KPA_ROOT_NODES_EXID")
                .OnTable("CAT_KPA_ROOT_NODES")
                .OnColumn("EXTERNALID");

            // This table has the same columns as the root table, plus PARENT_NODE_ID and
            // ROOT_NODE_ID, which are indexed below for lookups by parent and by root.
            Create.Table("CAT_KPA_TREE_NODES")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("PARENT_NODE_ID").AsString(32)
                .WithColumn("ROOT_NODE_ID").AsString(32)
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                ;

            Create.Index()
                .OnTable("CAT_KPA_TREE_NODES")
                .OnColumn("CODE");

            Create.Index("IX_CAT_KPA_TREE_NODES_EXID")
                .OnTable("CAT_KPA_TREE_NODES")
                .OnColumn("EXTERNALID");

            Create.Index("IX_CAT_KPA_TREE_NODES_PN_ID")
                .OnTable("CAT_KPA_TREE_NODES")
                .OnColumn("PARENT_NODE_ID");

            Create.Index("IX_CAT_KPA_TREE_NODES_RN_ID")
                .OnTable("CAT_KPA_TREE_NODES")
                .OnColumn("ROOT_NODE_ID");

            // RECREATE drops and rebuilds the table if it already exists. The composite primary
            // key lets each pair of tree node and CAT_KONTROLLPUNKTE row appear only once.
            Execute.Sql("RECREATE TABLE CAT_KPA_T_CAT_KONTROLLPUNKTE ( CAT_KPA_TREE_NODES_ID VARCHAR(32) NOT NULL, CAT_KONTROLLPUNKTE_ID VARCHAR(32) NOT NULL, CONSTRAINT PK_CAT_KPA_T_CAT_KONTROLLP PRIMARY KEY (CAT_KPA_TREE_NODES_ID, CAT_KONTROLLPUNKTE_ID) );");

            Execute.Sql("RECREATE TABLE CAT_KPA_R_CAT_ENT_P_ARTEN ( CAT_KPA_ROOT_NODES_ID VARCHAR(32) NOT NULL, CAT_ENTNAHMEPLATZARTEN_ID VARCHAR(32) NOT NULL, CONSTRAINT PK_CAT_KPA_R_CAT_ENT_P_ARTEN PRIMARY KEY (CAT_KPA_ROOT_NODES_ID, CAT_ENTNAHMEPLATZARTEN_ID) );");

            // Foreign keys are added only after both link tables exist. ON DELETE CASCADE means
            // that deleting a node, or a referenced catalogue row, also deletes its link rows.
            Execute.Sql("ALTER TABLE CAT_KPA_T_CAT_KONTROLLPUNKTE ADD CONSTRAINT FK_KPA_TN_KPE_S FOREIGN KEY (CAT_KPA_TREE_NODES_ID) REFERENCES CAT_KPA_TREE_NODES(ID) ON DELETE CASCADE;");

            Execute.Sql("ALTER TABLE CAT_KPA_T_CAT_KONTROLLPUNKTE ADD CONSTRAINT FK_KPA_TN_KPE_T FOREIGN KEY (CAT_KONTROLLPUNKTE_ID) REFERENCES CAT_KONTROLLPUNKTE(ID) ON DELETE CASCADE;");

            Execute.Sql("ALTER TABLE CAT_KPA_R_CAT_ENT_P_ARTEN ADD CONSTRAINT FK_KPA_RN_EP_S FOREIGN KEY (CAT_KPA_ROOT_NODES_ID) REFERENCES CAT_KPA_ROOT_NODES(ID) ON DELETE CASCADE;");

            Execute.Sql("ALTER TABLE CAT_KPA_R_CAT_ENT_P_ARTEN ADD CONSTRAINT FK_KPA_RN_EP_T FOREIGN KEY (CAT_ENTNAHMEPLATZARTEN_ID) REFERENCES CAT_ENTNAHMEPLATZARTEN(ID) ON DELETE CASCADE;");

            // The procedure deletes the tree nodes whose ROOT_NODE_ID matches before it deletes
            // the root itself. Both deletions cascade, so for a root R it also removes the
            // CAT_KONTROLLPUNKTE links of R's tree nodes and R's own CAT_ENTNAHMEPLATZARTEN links.
            Execute.Sql("RECREATE PROCEDURE DELETE_KPA_ROOT_NODE_BY_ID ( RN_ID VARCHAR(32) ) AS BEGIN DELETE FROM CAT_KPA_TREE_NODES WHERE ROOT_NODE_ID = :RN_ID; DELETE FROM CAT_KPA_ROOT_NODES WHERE ID = :RN_ID; END");
        }

        public override void Down()
        {
        }
    }
}
