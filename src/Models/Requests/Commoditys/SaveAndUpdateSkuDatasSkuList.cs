/*
 * One SKU row for a save-or-update request, serialized under snake_case names. An Id that is never
 * set keeps the long default of 0, which the class summary treats as a new row.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Requests.Commoditys
{
    /// <summary>
    /// 保存或更新的SKU，id为0时新增
    /// </summary>
    public class SaveAndUpdateSkuDatasSkuList
    {
        [JsonProperty("id")]
        public long Id { get; set; }


        [JsonProperty("sku_sn")]
        public string SkuSn { get; set; }


        [JsonProperty("sku_spec1")]
        public string SkuSpec1 { get; set; }


        [JsonProperty("sku_spec2")]
        public string SkuSpec2 { get; set; }


        [JsonProperty("sku_price")]
        public double SkuPrice { get; set; }


        [JsonProperty("sku_stock")]
        public int SkuStock { get; set; }


        [JsonProperty("sku_image")]
        public string SkuImage { get; set; }
    }
}
