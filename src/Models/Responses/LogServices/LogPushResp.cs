/*
 * A log service reply carrying code, msg and raw JSON data, with no shared base class.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infrastructure.Models.Responses.LogServices
{
    public class LogPushResp
    {
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("msg")]
        public string Msg { get; set; }

        [JsonProperty("data")]
        public JToken Data { get; set; }
    }
}
