/*
 * Reply to saving translation results: the envelope plus a SaveTranslationData block under data.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    /// <summary>
    /// 保存灵析翻译结果
    /// </summary>
    public class SaveTranslationDataResp: CommodityResponse
    {
        [JsonProperty("data")]
        public SaveTranslationData Data { get; set; }
    }
}
