/*
 * Shapes for one private selection record fetched by id, with its images, SKU rows and variation
 * tiers. GetPrivateSelectionByIdResp and GetPrivateSelectionByIdRespTwo wrap the envelope around
 * two data classes with the same keys and types; they differ only in tier_variation, which the
 * first maps onto the typed GetPrivateSelectionByIdTierVariation and the second keeps as a raw
 * JObject. The remaining helper classes are shared by both data classes, so editing one of them
 * changes both forms. Json.NET binds by the JsonProperty keys and leaves defaults for keys the
 * payload lacks.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class GetPrivateSelectionByIdResp:CommodityResponse
    {
        [JsonProperty("data")] 
        public GetPrivateSelectionByIdData Data { get; set; }
    }

    public class GetPrivateSelectionByIdRespTwo : CommodityResponse
    {
        [JsonProperty("data")]
        public GetPrivateSelectionByIdDataTwo Data { get; set; }
    }

    public class GetPrivateSelectionByIdData
    {
        [JsonProperty("category_id")]
        public long CategoryId { get; set; }

        [JsonProperty("category_name")]
        public string CategoryName { get; set; }

        /// <summary>
        /// descImages and sizeImages come as lists of id and img pairs, unlike images and
        /// spec_image, which are lists of plain strings.
        /// </summary>
        [JsonProperty("descImages")]
        public List<GetPrivateSelectionByIdDescimage> DescImages { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("goods_id")]
        public long GoodsId { get; set; }

        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// images holds bare strings while images1 holds id and img objects; the two lists are
        /// filled independently, and nothing here makes them line up.
        /// </summary>
        [JsonProperty("images")]
        public List<string> Images { get; set; }
        [JsonProperty("images1")]
        public List<GetPrivateSelectionByIdImages1> Images1 { get; set; }

        /// <summary>
        /// These flags arrive as strings, while is_edit_description and is_edit_title are ints.
        /// </summary>
        [JsonProperty("is_badword")]
        public string IsBadword { get; set; }

        [JsonProperty("is_blacklist")]
        public string IsBlacklist { get; set; }

        [JsonProperty("is_edit_description")]
        public int IsEditDescription { get; set; }

        [JsonProperty("is_edit_title")]
        public int IsEditTitle { get; set; }

        [JsonProperty("itemmodels")]
        public List<GetPrivateSelectionByIdItemmodel> Itemmodels { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("pid")]
        public int Pid { get; set; }

        /// <summary>
        /// price and stock are record-level; each item model carries its own price, sku_price,
        /// stock and sku_stock, read separately.
        /// </summary>
        [JsonProperty("price")]
        public double Price { get; set; }

        [JsonProperty("sales")]
        public int Sales { get; set; }

        [JsonProperty("shopee_category")]
        public string ShopeeCategory { get; set; }

        [JsonProperty("sizeImages")]
        public List<GetPrivateSelectionByIdSizeimage> SizeImages { get; set; }

        [JsonProperty("source")]
        public int Source { get; set; }

        [JsonProperty("spec1")]
        public string Spec1 { get; set; }

        [JsonProperty("spec2")]
        public string Spec2 { get; set; }

        /// <summary>
        /// spec_image is a list of strings independent of the images list inside tier_variation.
        /// </summary>
        [JsonProperty("spec_image")]
        public List<string> SpecImage { get; set; }

        [JsonProperty("stock")]
        public int Stock { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a JSON null cannot be stored here, and Json.NET with default
        /// settings raises an error instead of leaving the default value.
        /// </summary>
        [JsonProperty("synchronized_at")]
        public DateTime SynchronizedAt { get; set; }

        /// <summary>
        /// Typed form: only Size, Variation, images, spec1 and spec2 are kept, and other keys in
        /// the tier_variation object are dropped during deserialization.
        /// </summary>
        [JsonProperty("tier_variation")]
        public GetPrivateSelectionByIdTierVariation TierVariation { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// uid and uuid are int, so a value outside the Int32 range fails deserialization.
        /// </summary>
        [JsonProperty("uid")]
        public int Uid { get; set; }

        [JsonProperty("uuid")]
        public int Uuid { get; set; }

        [JsonProperty("weight")]
        public double Weight { get; set; }

        [JsonProperty("long")]
        public double Long { get; set; }

        [JsonProperty("width")]
        public double Width { get; set; }

        [JsonProperty("height")]
        public double Height { get; set; }

        [JsonProperty("zhTitle")]
        public string ZhTitle { get; set; }

        [JsonProperty("extra_info")]
        public string ExtraInfo { get; set; }
    }

    /// <summary>
    /// A field change must be made in both data classes for the two forms to stay alike.
    /// </summary>
    public class GetPrivateSelectionByIdDataTwo
    {
        [JsonProperty("category_id")]
        public long CategoryId { get; set; }

        [JsonProperty("category_name")]
        public string CategoryName { get; set; }

        [JsonProperty("descImages")]
        public List<GetPrivateSelectionByIdDescimage> DescImages { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("goods_id")]
        public long GoodsId { get; set; }

        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("images")]
        public List<string> Images { get; set; }
        [JsonProperty("images1")]
        public List<GetPrivateSelectionByIdImages1> Images1 { get; set; }

        [JsonProperty("is_badword")]
        public string IsBadword { get; set; }

        [JsonProperty("is_blacklist")]
        public string IsBlacklist { get; set; }

        [JsonProperty("is_edit_description")]
        public int IsEditDescription { get; set; }

        [JsonProperty("is_edit_title")]
        public int IsEditTitle { get; set; }

        [JsonProperty("itemmodels")]
        public List<GetPrivateSelectionByIdItemmodel> Itemmodels { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("pid")]
        public int Pid { get; set; }

        [JsonProperty("price")]
        public double Price { get; set; }

        [JsonProperty("sales")]
        public int Sales { get; set; }

        [JsonProperty("shopee_category")]
        public string ShopeeCategory { get; set; }

        [JsonProperty("sizeImages")]
        public List<GetPrivateSelectionByIdSizeimage> SizeImages { get; set; }

        [JsonProperty("source")]
        public int Source { get; set; }

        [JsonProperty("spec1")]
        public string Spec1 { get; set; }

        [JsonProperty("spec2")]
        public string Spec2 { get; set; }

        [JsonProperty("spec_image")]
        public List<string> SpecImage { get; set; }

        [JsonProperty("stock")]
        public int Stock { get; set; }

        [JsonProperty("synchronized_at")]
        public DateTime SynchronizedAt { get; set; }

        /// <summary>
        /// Raw form: every key survives, and a missing key read through the JObject indexer gives
        /// null rather than an error.
        /// </summary>
        [JsonProperty("tier_variation")]
        public JObject TierVariation { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("uid")]
        public int Uid { get; set; }

        [JsonProperty("uuid")]
        public int Uuid { get; set; }

        [JsonProperty("weight")]
        public double Weight { get; set; }

        [JsonProperty("long")]
        public double Long { get; set; }

        [JsonProperty("width")]
        public double Width { get; set; }

        [JsonProperty("height")]
        public double Height { get; set; }

        [JsonProperty("zhTitle")]
        public string ZhTitle { get; set; }

        [JsonProperty("extra_info")]
        public string ExtraInfo { get; set; }
    }

    /// <summary>
    /// Size and Variation are capitalised keys; spec1 and spec2 are single strings beside those
    /// lists.
    /// </summary>
    public class GetPrivateSelectionByIdTierVariation
    {
        [JsonProperty("Size")]
        public List<string> Size { get; set; }

        [JsonProperty("Variation")]
        public List<string> Variation { get; set; }

        [JsonProperty("images")]
        public List<string> Images { get; set; }

        [JsonProperty("spec1")]
        public string Spec1 { get; set; }

        [JsonProperty("spec2")]
        public string Spec2 { get; set; }
    }

    /// <summary>
    /// GetPrivateSelectionByIdImages1, GetPrivateSelectionByIdSizeimage and
    /// GetPrivateSelectionByIdDescimage share the same id and img shape but are separate types, so
    /// one cannot stand in for another without conversion.
    /// </summary>
    public class GetPrivateSelectionByIdImages1
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("img")]
        public string Img { get; set; }
    }

    /// <summary>
    /// One SKU row of the record; selection_id and skuId are separate ids, and price and sku_price
    /// are read separately with no link between them here.
    /// </summary>
    public class GetPrivateSelectionByIdItemmodel
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("price")]
        public double Price { get; set; }

        [JsonProperty("selection_id")]
        public long SelectionId { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        /// <summary>
        /// skuId is a long while sku and sku_sn are strings, so the three identifiers are not
        /// interchangeable.
        /// </summary>
        [JsonProperty("skuId")]
        public long SkuId { get; set; }
        [JsonProperty("sku_image")]
        public string SkuImage { get; set; }

        [JsonProperty("sku_price")]
        public double SkuPrice { get; set; }

        [JsonProperty("sku_sn")]
        public string SkuSn { get; set; }

        [JsonProperty("sku_spec1")]
        public string SkuSpec1 { get; set; }

        [JsonProperty("sku_spec2")]
        public string SkuSpec2 { get; set; }

        [JsonProperty("sku_stock")]
        public int SkuStock { get; set; }

        [JsonProperty("stock")]
        public int Stock { get; set; }

        /// <summary>
        /// Read as a list of ints; a null or missing tier_index leaves it null.
        /// </summary>
        [JsonProperty("tier_index")]
        public List<int> TierIndex { get; set; }
    }

    public class GetPrivateSelectionByIdSizeimage
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("img")]
        public string Img { get; set; }
    }

    public class GetPrivateSelectionByIdDescimage
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("img")]
        public string Img { get; set; }

     }
}
