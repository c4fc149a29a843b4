/*
 * Links a hygiene plan position to an animal species, with an amount and a list of Subject entries
 * named SchlachtTierlisten.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public class HygProbenplanPositionTier : DomainType
    {
        public HygProbenplanPosition UntersuchungsPosition { get; set; }

        public HygTierartCatalogEntry TierArt { get; set; }

        public Int32 Amount { get; set; }

        public List<Subject> SchlachtTierlisten { get; set; }
       
    }
}
