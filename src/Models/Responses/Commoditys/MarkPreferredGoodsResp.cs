using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    /// <summary>
    /// 标记优选选品
    /// </summary>
    public class MarkPreferredGoodsResp : CommodityResponse
    {
        /// <summary>
        /// 1：商品id存在，并且已标记过；2：标记成功；3：未找到已采集商品
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; }
    }
}
