/*
 * Deserialization shapes for a paged list of collected goods. GetCollectGoodsV2Resp wraps the
 * envelope around GetCollectGoodsV2Data, which carries the paging numbers and a list of
 * GetCollectGoodsV2Datum records, one per goods item with ids, category, titles, price, stock,
 * size, weight and status flags. Json.NET fills these by the JsonProperty keys, and a key missing
 * from the payload leaves its property at the default, such as 0, null or DateTime.MinValue.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class GetCollectGoodsV2Resp:CommodityResponse
    {
        [JsonProperty("data")]
        public GetCollectGoodsV2Data Data { get; set; }
    }

    /// <summary>
    /// Paging fields are taken as sent; nothing here checks that current_page lies within last_page
    /// or that total matches the length of the list.
    /// </summary>
    public class GetCollectGoodsV2Data
    {
        [JsonProperty("current_page")]
        public int CurrentPage { get; set; }

        [JsonProperty("data")]
        public List<GetCollectGoodsV2Datum> Data { get; set; }

        [JsonProperty("last_page")]
        public int LastPage { get; set; }

        [JsonProperty("per_page")]
        public int PerPage { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }

    public class GetCollectGoodsV2Datum
    {
        [JsonProperty("category_id")]
        public long CategoryId { get; set; }

        [JsonProperty("category_name")]
        public string CategoryName { get; set; }

        /// <summary>
        /// created_at and updated_at stay raw strings while deleted_at and synchronized_at are
        /// parsed to DateTime, so the two pairs need different handling when compared or sorted.
        /// </summary>
        [JsonProperty("created_at")]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a JSON null cannot be stored here, and Json.NET with default
        /// settings raises an error instead of leaving the default value.
        /// </summary>
        [JsonProperty("deleted_at")]
        public DateTime DeletedAt { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("goods_id")]
        public long GoodsId { get; set; }

        [JsonProperty("height")]
        public double Height { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("image")]
        public string Image { get; set; }

        /// <summary>
        /// These flags arrive as strings, unlike is_edit_description and is_edit_title, which are
        /// ints.
        /// </summary>
        [JsonProperty("is_badword")]
        public string IsBadword { get; set; }

        [JsonProperty("is_blacklist")]
        public string IsBlacklist { get; set; }

        [JsonProperty("is_edit_description")]
        public int IsEditDescription { get; set; }

        [JsonProperty("is_edit_title")]
        public int IsEditTitle { get; set; }

        [JsonProperty("is_featured")]
        public string IsFeatured { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("long")]
        public double Long { get; set; }

        [JsonProperty("pid")]
        public int Pid { get; set; }

        [JsonProperty("price")]
        public double Price { get; set; }

        [JsonProperty("sales")]
        public int Sales { get; set; }

        /// <summary>
        /// The JSON key is shopee_category; code using this record reads it through the name
        /// LazadaCategory.
        /// </summary>
        [JsonProperty("shopee_category")]
        public string LazadaCategory { get; set; }

        [JsonProperty("short_title")]
        public string ShortTitle { get; set; }

        [JsonProperty("size_image_id")]
        public int SizeImageId { get; set; }

        [JsonProperty("source")]
        public int Source { get; set; }

        [JsonProperty("spec1")]
        public string Spec1 { get; set; }

        [JsonProperty("spec2")]
        public string Spec2 { get; set; }

        [JsonProperty("stock")]
        public int Stock { get; set; }

        [JsonProperty("synchronized_at")]
        public DateTime SynchronizedAt { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// uid and uuid are int, so a value outside the Int32 range fails deserialization.
        /// </summary>
        [JsonProperty("uid")]
        public int Uid { get; set; }

        [JsonProperty("updated_at")]
        public string UpdatedAt { get; set; }

        [JsonProperty("uuid")]
        public int Uuid { get; set; }

        [JsonProperty("weight")]
        public double Weight { get; set; }

        [JsonProperty("width")]
        public double Width { get; set; }

        [JsonProperty("zhTitle")]
        public string ZhTitle { get; set; }

        [JsonProperty("extra_info")]
        public string ExtraInfo { get; set; }
    }
}
