/*
 * Reply to deleting a goods image; the outcome in data stays a string, not a bool.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class DeleteGoodsImageResp : CommodityResponse
    {
        /// <summary>
        /// true/false
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; }
    }
}
