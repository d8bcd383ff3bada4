/*
 * A commodity reply whose data stays a JToken; the example forwards this data into a log push.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class UploadCollectGoodsResp : CommodityResponse
    {
        [JsonProperty("data")]
        public JToken Data { get; set; }
    }
}
