/*
 * Filters and paging for a goods query, sent under the camelCase names in its attributes. Paging
 * starts at page 1 with 10 per page unless set. The time fields and edit flags travel as strings.
 * The price bounds are nullable doubles, and the category and featured filters are numbers whose
 * default of 0 leaves them open.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Requests.Commoditys
{
    public class GetCollectGoodsV2Req
    {
        [JsonProperty("uuid")]
        public int Uuid { get; set; }


        [JsonProperty("page")]
        public int Page { get; set; } = 1;


        [JsonProperty("perpage")]
        public int Perpage { get; set; } = 10;


        [JsonProperty("goodsId")]
        public string GoodsId { get; set; }


        [JsonProperty("language")]
        public string Language { get; set; }


        [JsonProperty("source")]
        public string Source { get; set; }


        [JsonProperty("keyword")]
        public string Keyword { get; set; }


        /// <summary>
        /// Null when unset, so a missing bound stays distinct from a bound of 0; whether a null is
        /// written out depends on the serializer settings.
        /// </summary>
        [JsonProperty("minPrice")]
        public double? MinPrice { get; set; }


        [JsonProperty("maxPrice")]
        public double? MaxPrice { get; set; }


        [JsonProperty("timeType")]
        public string TimeType { get; set; }


        [JsonProperty("startTime")]
        public string StartTime { get; set; }


        [JsonProperty("endTime")]
        public string EndTime { get; set; }


        [JsonProperty("isEditTitle")]
        public string IsEditTitle { get; set; }


        [JsonProperty("isEditDescription")]
        public string IsEditDescription { get; set; }


        /// <summary>
        /// 类目ID，0为不限
        /// </summary>
        [JsonProperty("categoryId")]
        public long CategoryId { get; set; }


        /// <summary>
        /// 1只查优选商品，0为不限
        /// </summary>
        [JsonProperty("isFeatured")]
        public int IsFeatured { get; set; }
    }
}
