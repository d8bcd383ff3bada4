/*
 * Carries translated text for one goods record in one language: the titles, the description, the
 * two spec names and the SKU specs. The SKU specs travel as a single string rather than as a list.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Requests.Commoditys
{
    public class SaveTranslationDataReq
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
