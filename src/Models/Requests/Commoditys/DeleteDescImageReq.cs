/*
 * Names one description image of one goods record by their two ids.
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Requests.Commoditys
{
    public class DeleteDescImageReq
    {
        [JsonProperty("sysGoodsId")]
        public long SysGoodsId { get; set; }


        [JsonProperty("imageId")]
        public long ImageId { get; set; }
    }
}
