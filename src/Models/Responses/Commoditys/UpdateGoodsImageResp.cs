/*
 * A commodity reply with its data kept as raw JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class UpdateGoodsImageResp : CommodityResponse
    {
        [JsonProperty("data")]
        public JToken Data { get; set; }
    }
}
