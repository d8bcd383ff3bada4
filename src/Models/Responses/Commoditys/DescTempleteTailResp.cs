/*
 * A commodity reply whose data is deserialized into one typed DescriptionTemplateListDatum object.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Responses.Commoditys
{
    /// <summary>
    /// 描述模版详情
    /// </summary>
    public class DescTempleteTailResp : CommodityResponse
    {
        [JsonProperty("data")]
        public DescriptionTemplateListDatum Data { get; set; }
    }
}
