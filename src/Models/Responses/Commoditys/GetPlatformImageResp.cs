/*
 * A commodity reply whose data is deserialized into a typed GetPlatformImageData object.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    /// <summary>
    /// 获取平台素材库图片
    /// </summary>
    public class GetPlatformImageResp : CommodityResponse
    {
        [JsonProperty("data")]
        public GetPlatformImageData Data { get; set; }
    }
}
