/*
 * Shared code and msg envelope that the commodity Resp classes derive from.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class CommodityResponse
    {
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("msg")]
        public string Msg { get; set; }
    }
}
