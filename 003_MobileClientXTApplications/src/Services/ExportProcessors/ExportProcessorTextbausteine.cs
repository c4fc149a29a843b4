/*
 * Maps a TextBaustein transferable onto the textbausteinXTType export shape and pairs it with a
 * meta type named after the TextBaustein type's full name.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Applications.Services.ExportProcessors {
    public class ExportProcessorTextbausteine : AbstractExportProcessor  {

        public ExportProcessorTextbausteine(CompositionContainer container)
            : base(container) {
        }



        public override Tuple<metaType, dynamic> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings) {
            var item = transferable as TextBaustein;
            logger.Info("Textbaustein: {0} (Id: {1})", item.Name, item.Id);
            // The external id wins when it is set, else the local id is sent; a Deleted value
            // above zero exports deleted = true, and zero or below exports false.
            var export = new textbausteinXTType() {
                id = item.ExternalId ?? item.Id,
                name = item.Name,
                position = item.Position,
                content = item.Content,
                content2 = item.AdditionalContent,
                context = item.Context,
                process = item.Process,
                edit = item.Edit,
                deleted = item.Deleted > 0,
                createdOn = item.CreatedOn,
                updatedOn = item.UpdatedOn
            };

            return new Tuple<metaType, dynamic>(BuildMetaType(typeof(TextBaustein).FullName, ""), export);
        }
    }
}
