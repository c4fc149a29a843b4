/*
 * Moves document content out of ATTACHED_DOCUMENTS into a new ATTACHED_DOCUMENT_INSTANCES table
 * and replaces three owner link tables with an OWNER_ID column on the document itself. For each
 * link table, old documents are copied as instances, grouped under fresh document IDs, and a new
 * document row is written per group. The old rows, the moved columns and the link tables are then
 * dropped. The steps run in the order they are declared, so each copy must come before the column
 * or table it reads from is removed.
 */
using System;
using System.Collections.Generic;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20141210121110)]
    public class Migration20141210121110 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Create.Table("ATTACHED_DOCUMENT_INSTANCES")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32).NotNullable()
                .WithColumn("FORMAT").AsInt16()
                .WithColumn("CONTENT").AsCustom("BLOB SUB_TYPE BINARY SEGMENT SIZE 1024")
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            // The column is nullable, so every pre-existing document starts with a null owner; the
            // cleanup further down depends on that.
            Alter.Table("ATTACHED_DOCUMENTS").AddColumn("OWNER_ID").AsString(32);
            Create.Index("IX_ADI_ATT_DOCUMENTS_ID").OnTable("ATTACHED_DOCUMENT_INSTANCES").OnColumn("ATTACHED_DOCUMENTS_ID");
            Create.Index("IX_AD_OWNER_ID").OnTable("ATTACHED_DOCUMENTS").OnColumn("OWNER_ID");

            // Each pair names a link table and its owner column; both strings are pasted into the
            // SQL, so they must be exact identifiers.
            var tableConfiguration = new List<Tuple<string, string>>();
            tableConfiguration.Add(new Tuple<string, string>("KONTROLLEN_DOCUMENTS", "KONTROLLEN_ID"));
            tableConfiguration.Add(new Tuple<string, string>("PROBENAHMEN_DOCUMENTS", "PROBENAHMEN_ID"));
            tableConfiguration.Add(new Tuple<string, string>("RISIKO_BEWERTUNGEN_DOCUMENTS", "RISIKO_BEWERTUNGEN_ID"));

            foreach (var table in tableConfiguration)
            {
                // Builds one instance row per old document, copying its content and format and
                // keeping the old document ID as the instance ID. Documents are grouped by owner
                // and source extension, and each group gets one fresh 32-character ID from the
                // generated UUID with its dashes removed. An old document whose source extension
                // is null is matched to the owner's null-extension group and is copied as well. A link
                // whose document no longer exists is skipped.
                Execute.Sql(@"INSERT INTO ATTACHED_DOCUMENT_INSTANCES (ID,ATTACHED_DOCUMENTS_ID,FORMAT,CONTENT,CREATED_ON,UPDATED_ON) SELECT a.ID, lookup.id,  a.DOCUMENT_FORMAT, a.CONTENT, CURRENT_TIMESTAMP, CURRENT_TIMESTAMP FROM "+table.Item1+" j JOIN ATTACHED_DOCUMENTS a ON j.ATTACHED_DOCUMENTS_ID=a.ID JOIN (SELECT min(replace(uuid_to_char(gen_uuid()),'-','')) AS id, "+table.Item2+", a2.source_extension FROM "+table.Item1+" k2 LEFT JOIN ATTACHED_DOCUMENTS a2 ON k2.ATTACHED_DOCUMENTS_ID=a2.ID  GROUP BY "+table.Item2+",a2.source_extension) lookup ON lookup."+table.Item2+"=j."+table.Item2+" AND lookup.source_extension IS NOT DISTINCT FROM a.source_extension ");
                // Writes one new document per instance group and takes its name, remark, class and
                // extension from the old document with the smallest ID in that group. Example:
                // owner K1 has old PDFs A and B and a JPG C. They become instances A→G1, B→G1 and
                // C→G2, and new documents G1 (copied from A) and G2 (copied from C) are created,
                // both owned by K1.
                Execute.Sql(@"INSERT INTO ATTACHED_DOCUMENTS (ID,OWNER_ID,NAME,REMARK,DOCUMENT_CLASS,SOURCE_EXTENSION,CREATED_ON,UPDATED_ON) Select ad.newDocId ,j."+table.Item2+ " as OWNER_ID,a.NAME,a.REMARK, a.DOCUMENT_CLASS, a.SOURCE_EXTENSION, CURRENT_TIMESTAMP,CURRENT_TIMESTAMP from " +table.Item1+ " j join (Select min(ai.ID) as ID, ai.ATTACHED_DOCUMENTS_ID as newDocId from ATTACHED_DOCUMENT_INSTANCES ai group by ai.ATTACHED_DOCUMENTS_ID) ad ON ad.ID=j.ATTACHED_DOCUMENTS_ID JOIN ATTACHED_DOCUMENTS a ON ad.ID=a.ID");
            }

            // The instances are deleted before their document, so no instance is left pointing at
            // a removed document.
            Execute.Sql(@"RECREATE PROCEDURE DELETE_ATT_DOCUMENT_BY_ID (
    A_ID VARCHAR(32)
) AS
BEGIN
DELETE FROM ATTACHED_DOCUMENT_INSTANCES WHERE ATTACHED_DOCUMENTS_ID = :A_ID;
DELETE FROM ATTACHED_DOCUMENTS WHERE ID = :A_ID;
END");
            // Instances must go first here, because they are found through the document rows that
            // the second statement deletes.
            Execute.Sql(@"RECREATE PROCEDURE DELETE_ATT_DOCUMENT_BY_OWNER (OWNER_ID VARCHAR(32) )
AS
BEGIN
DELETE FROM ATTACHED_DOCUMENT_INSTANCES WHERE ATTACHED_DOCUMENTS_ID IN (SELECT ID FROM ATTACHED_DOCUMENTS WHERE OWNER_ID = :OWNER_ID);
DELETE FROM ATTACHED_DOCUMENTS WHERE OWNER_ID = :OWNER_ID;
END");
            // Removes the old documents, which still have a null owner. In the example, A, B and C
            // go, while G1, G2 and their instances stay. Any document not reached through one of
            // the three link tables is also removed.
            Execute.Sql(@"DELETE FROM ATTACHED_DOCUMENTS WHERE OWNER_ID IS NULL ");
            // Dropped only after the inserts above have copied these values into the instances.
            Delete.Column("CONTENT").FromTable("ATTACHED_DOCUMENTS");
            Delete.Column("DOCUMENT_FORMAT").FromTable("ATTACHED_DOCUMENTS");

            // The link table indexes are removed before the tables themselves, since ownership is
            // now held in OWNER_ID.
            Delete.Index("IX_KONTR_DOCS_ATT_DOCS_ID").OnTable("KONTROLLEN_DOCUMENTS");
            Delete.Index("IX_KONTR_DOCS_LM_KONTR_ID").OnTable("KONTROLLEN_DOCUMENTS");
            Delete.Index("IX_PROB_DOCUMENTS_ATTDOC_ID").OnTable("PROBENAHMEN_DOCUMENTS");
            Delete.Index("IX_PROB_DOCUMENTS_PROBEN_ID").OnTable("PROBENAHMEN_DOCUMENTS");
            Delete.Index("IX_RBD_ATTACHED_DOCUMENTS_ID").OnTable("RISIKO_BEWERTUNGEN_DOCUMENTS");
            Delete.Index("IX_RBD_RISIKO_BEWERTUNGEN_ID").OnTable("RISIKO_BEWERTUNGEN_DOCUMENTS");

            Delete.Table("KONTROLLEN_DOCUMENTS");
            Delete.Table("PROBENAHMEN_DOCUMENTS");
            Delete.Table("RISIKO_BEWERTUNGEN_DOCUMENTS");
        }

        public override void Down()
        {
        }
    }
}
