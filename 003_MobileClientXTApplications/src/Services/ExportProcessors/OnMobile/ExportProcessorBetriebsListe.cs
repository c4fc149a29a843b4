/*
 * Serializes the establishments of a list to a JSON array of DTOs, copying each Betrieb with
 * AutoMapper.
 */
using System.Collections.Generic;
using AutoMapper;
using TalraTec.Data.Dtos;
using MobileClientXT.Domain;
using Newtonsoft.Json;

namespace MobileClientXT.Applications.Services.ExportProcessors.OnMobile
{
    public class ExportProcessorBetriebsListe  
    {
        /// <summary>
        /// The maps go into AutoMapper's static configuration, so an instance must exist before
        /// CreateExportDataDto runs. The maps besides Betrieb cover related types that a Betrieb
        /// DTO can carry.
        /// </summary>
        public ExportProcessorBetriebsListe()
        {
            Mapper.CreateMap<Betreiber, BetreiberDto>();
            Mapper.CreateMap<Betrieb, BetriebDto>();
            Mapper.CreateMap<Betriebsart, BetriebsartDto>();
            Mapper.CreateMap<DomainType, DomainTypeDto>();
            Mapper.CreateMap<Termin, TerminDto>();
            Mapper.CreateMap<Betriebsart, BetriebsartDto>();
        }

        public string CreateExportDataDto(BetriebsListe betriebsListe)
        {
            var dtos = new List<BetriebDto>();

            foreach (var betrieb in betriebsListe.Betriebe)
            {
                var betriebDto = new BetriebDto();
                Mapper.Map(betrieb, betriebDto);
                dtos.Add(betriebDto);
            }
            // A list without establishments gives an empty JSON array.
            return JsonConvert.SerializeObject(dtos);
        }
    }
}
