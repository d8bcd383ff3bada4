/*
 * Reply to deleting a description template; data is kept as text rather than parsed to bool.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class DeleteDescriptionTemplateResp : CommodityResponse
    {
        /// <summary>
        /// false/true
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; }
    }
}
