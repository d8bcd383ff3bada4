/*
 * Reply to saving an image; data is an int, and a value that cannot convert to int fails
 * deserialization.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    /// <summary>
    /// 保存图片至平台素材库
    /// </summary>
    public class SavePlatformImageResp : CommodityResponse
    {
        [JsonProperty("data")]
        public int Data { get; set; }
    }
}
