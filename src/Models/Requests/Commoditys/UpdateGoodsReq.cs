/*
 * Request body for editing a goods item's title, description, weight and dimensions. The numeric
 * sizes are carried as strings, and the length goes out under the JSON name "long".
 */
using Newtonsoft.Json;

namespace Infrastructure.Models.Requests.Commoditys
{
    public class UpdateGoodsReq
    {
        [JsonProperty("sysGoodsId")]
        public long SysGoodsId { get; set; }


        [JsonProperty("title")]
        public string Title { get; set; }


        [JsonProperty("description")]
        public string Description { get; set; }



        [JsonProperty("weight")]
        public string Weight { get; set; }



        [JsonProperty("long")]
        public string Long { get; set; }


        [JsonProperty("width")]
        public string Width { get; set; }


        [JsonProperty("height")]
        public string Height { get; set; }

    }
}
