/*
 * Request body for replacing all images of one goods item. Main and description images share one
 * entry type with a URL and a string id that defaults to "0". SKU images pair an old URL with its
 * replacement. The three lists have no initializer, so any left unset serialize as null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Infrastructure.Models.Requests.Commoditys
{
    public class UpdateGoodsAllImageReq
    {
        [JsonProperty("sysGoodsId")]
        public long SysGoodsId { get; set; }


        [JsonProperty("images")]
        public List<UpdateGoodsAllImageImages> Images { get; set; }


        [JsonProperty("descImages")]
        public List<UpdateGoodsAllImageImages> DescImages { get; set; }


        [JsonProperty("skuImages")]
        public List<UpdateGoodsAllImageSkuImages> SkuImages { get; set; }

    }

    public class UpdateGoodsAllImageImages
    {
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }


        /// <summary>
        /// The string "0" is sent when no id is given.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; } = "0";



    }

    /// <summary>
    /// Each entry maps an existing SKU image URL (OldImageUrl) to the new one.
    /// </summary>
    public class UpdateGoodsAllImageSkuImages
    {
        [JsonProperty("oldImageUrl")]
        public string OldImageUrl { get; set; }


        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }


    }
}
