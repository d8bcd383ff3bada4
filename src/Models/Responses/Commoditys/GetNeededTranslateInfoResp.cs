/*
 * Shapes for a goods record's title, description, spec names and per-SKU spec values, in two
 * parallel forms. GetNeededTranslateInfoResp maps tier_variation onto the typed
 * NeededTranslateTierVariation, which keeps only Size, Variation, spec1 and spec2.
 * GetNeededTranslateInfoRespTwo keeps tier_variation as a raw JObject, so keys with other names
 * survive, and adds a SkuList that has no JsonProperty key. Both forms share
 * NeededTranslateItemmodel for the SKU rows.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class GetNeededTranslateInfoResp:CommodityResponse
    {
        [JsonProperty("data")]
        public NeededTranslateData Data { get; set; }
    }

    public class GetNeededTranslateInfoRespTwo : CommodityResponse
    {
        [JsonProperty("data")]
        public NeededTranslateDataTwo Data { get; set; }

        /// <summary>
        /// Json.NET still matches this by its own name SkuList; it starts as an empty list, so it
        /// is only null if a payload or caller sets it so.
        /// </summary>
        public List<string> SkuList { get; set; } = new List<string>();
    }

    public class NeededTranslateDataTwo
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("goods_id")]
        public long GoodsId { get; set; }

        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("itemmodels")]
        public List<NeededTranslateItemmodel> Itemmodels { get; set; }

        [JsonProperty("pid")]
        public long Pid { get; set; }

        [JsonProperty("source")]
        public int Source { get; set; }

        [JsonProperty("spec1")]
        public string Spec1 { get; set; }

        [JsonProperty("spec2")]
        public string Spec2 { get; set; }

        /// <summary>
        /// Any JSON object is accepted here; reading a key means looking it up on the JObject,
        /// whose indexer gives null for a missing key.
        /// </summary>
        [JsonProperty("tier_variation")]
        public JObject TierVariation { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
    public class NeededTranslateData
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("goods_id")]
        public long GoodsId { get; set; }

        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("itemmodels")]
        public List<NeededTranslateItemmodel> Itemmodels { get; set; }

        [JsonProperty("pid")]
        public long Pid { get; set; }

        [JsonProperty("source")]
        public int Source { get; set; }

        [JsonProperty("spec1")]
        public string Spec1 { get; set; }

        [JsonProperty("spec2")]
        public string Spec2 { get; set; }

        [JsonProperty("tier_variation")]
        public NeededTranslateTierVariation TierVariation { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }

    public class NeededTranslateTierVariation
    {
        /// <summary>
        /// Size and Variation are capitalised keys in the payload, unlike spec1 and spec2.
        /// </summary>
        [JsonProperty("Size")]
        public List<string> Size { get; set; }

        [JsonProperty("Variation")]
        public List<string> Variation { get; set; }

        [JsonProperty("spec1")]
        public string Spec1 { get; set; }

        [JsonProperty("spec2")]
        public string Spec2 { get; set; }
    }

    /// <summary>
    /// Shared by both data forms, so a change here affects both.
    /// </summary>
    public class NeededTranslateItemmodel
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("selection_id")]
        public long SelectionId { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("skuId")]
        public long SkuId { get; set; }

        [JsonProperty("sku_sn")]
        public string SkuSn { get; set; }

        [JsonProperty("sku_spec1")]
        public string SkuSpec1 { get; set; }

        [JsonProperty("sku_spec2")]
        public string SkuSpec2 { get; set; }
    }
}
