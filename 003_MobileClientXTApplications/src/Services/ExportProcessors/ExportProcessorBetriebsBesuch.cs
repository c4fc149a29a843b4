/*
 * Exports a company visit as a request whose meta part carries the visit ID, establishment ID and
 * caption. AutoMapper fills the data part from the domain object, and the request is paired with a
 * header from BuildMetaType.
 */
using AutoMapper;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using System;
using System.ComponentModel.Composition.Hosting;

namespace MobileClientXT.Applications.Services.ExportProcessors
{
	public class ExportProcessorBetriebsBesuch : AbstractExportProcessor
	{
		public ExportProcessorBetriebsBesuch(CompositionContainer container)
			: base(container)
		{
			// Registers the map in AutoMapper's static configuration, which Mapper.Map in
			// BuildRequestValuesForTransferable relies on.
			Mapper.CreateMap<BetriebsBesuch, betriebsbesuchDataType>();
		}

		public override Tuple<metaType, Object> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings)
		{
			BetriebsBesuch bb = transferable as BetriebsBesuch;

			// Logs the visit and each linked activity before the request is built.
			logger.Info("Export Betriebbesuch: [{0} (Id: {1}) Betrieb:{2}]", bb.Name, bb.Id, bb.Betrieb.Bezeichnung);
			foreach (var besuchAssTaetigkeit in bb.TaetigkeitList)
			{
				logger.Info("--> Taetigkeit: [{0} (Id: {1})]", besuchAssTaetigkeit.TaetigkeitClassName, besuchAssTaetigkeit.TaetigkeitId);
			}


			{
				var bbType = new betriebsbesuchType();

				bbType.meta = new taetigkeitMetaType();
				bbType.meta.instanceID = bb.Id;
				bbType.meta.establishmentID = bb.Betrieb.ExternalId;
				bbType.meta.surveillant = null;

				bbType.meta.caption = bb.Name;

				bbType.data = new betriebsbesuchDataType();

				Mapper.Map(bb, bbType.data);

				// Lets the serializer write endtime only when the visit has an end time.
				bbType.data.endtimeSpecified = bb.EndTime.HasValue;

				return new Tuple<metaType, object>(BuildMetaType(typeof(BetriebsBesuch).FullName, ""), bbType);
			}
		}



	}
}
