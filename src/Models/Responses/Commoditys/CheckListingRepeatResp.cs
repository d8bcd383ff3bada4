/*
 * Reply to a listing repeat check: the code and msg envelope plus a data block with a numeric
 * status and a loosely typed info.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class CheckListingRepeatResp:CommodityResponse
    {
        [JsonProperty("data")]
        public CheckListingRepeatData Data { get; set; }
    }

    public class CheckListingRepeatData
    {
        /// <summary>
        /// Typed as object, so Json.NET fills it with a JToken of whatever shape arrives.
        /// </summary>
        [JsonProperty("info")]
        public object Info { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
