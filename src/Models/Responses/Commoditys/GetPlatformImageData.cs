/*
 * Record for one image in the platform image store: ids, source platform type, goods id, image URL
 * and timestamps. It does not derive from CommodityResponse, so it carries no code or msg.
 */
using Newtonsoft.Json;
using System;

namespace Infrastructure.Models.Responses.Commoditys
{
    /// <summary>
    /// 获取平台库存图片响应
    /// </summary>
    public class GetPlatformImageData
    {
        /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("source_platform_type")]
        public int SourcePlatformType { get; set; }

        /// <summary>
        /// goods_id is a string here, whereas the goods records in this namespace read goods_id as
        /// a long.
        /// </summary>
        [JsonProperty("goods_id")]
        public string GoodsId { get; set; }
        [JsonProperty("image_id")]
        public string ImageId { get; set; }
        [JsonProperty("image_url")]
        public string ImageUrl { get; set; }

        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("updated_at")]
        public DateTime UpdatedAt { get; set; }

        [JsonProperty("deleted_at")]
        public DateTime DeletedAt { get; set; }
    }
}
