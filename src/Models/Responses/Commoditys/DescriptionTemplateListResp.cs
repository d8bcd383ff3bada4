/*
 * Reply listing description templates: the envelope plus a list of records with id, description,
 * lable, type, uid and uuid.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
namespace Infrastructure.Models.Responses.Commoditys
{
    public class DescriptionTemplateListResp : CommodityResponse
    {
        /// <summary>
        /// Null when data is absent or null in the JSON; an empty array gives an empty list.
        /// </summary>
        [JsonProperty("data")]
        public List<DescriptionTemplateListDatum> Data { get; set; }
    }

    public class DescriptionTemplateListDatum
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// Bound to the JSON key spelled lable, so the payload must use that spelling to fill it.
        /// </summary>
        [JsonProperty("lable")]
        public string Lable { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("uid")]
        public int Uid { get; set; }

        [JsonProperty("uuid")]
        public int Uuid { get; set; }
    }
}
