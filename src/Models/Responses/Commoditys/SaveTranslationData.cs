/*
 * A deserialized record of saved translation text for one goods record. It has the same fields and
 * JSON names as SaveTranslationDataReq, so values can be copied field for field between the two.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    /// <summary>
    /// 已保存的翻译结果
    /// </summary>
    public class SaveTranslationData
    {
        [JsonProperty("sysGoodsId")]
        public long SysGoodsId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("shortTitle")]
        public string ShortTitle { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("spec1")]
        public string Spec1 { get; set; }

        [JsonProperty("spec2")]
        public string Spec2 { get; set; }

        [JsonProperty("skuSpecs")]
        public string SkuSpecs { get; set; }
    }
}
