using Newtonsoft.Json;

namespace TalraTec.Data.Dtos
{
    /// <summary>The domain type dto class.</summary>
    public class DomainTypeDto
    {
        /// <summary>Gets or sets the identifier.</summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>Gets or sets the identifier of the external.</summary>
        [JsonProperty("externalId")]
        public string ExternalId { get; set; }
    }
}
