/*
 * Query body for listing banned words, serialized by Newtonsoft under camelCase names. Paging
 * defaults to page 1 with 10 per page. Source and Type are ints, so when not set they are sent as
 * 0.
 */
using Newtonsoft.Json;
using System;

namespace Infrastructure.Models.Requests.CategoryServices
{
    public class GetBannedWordListReq
    {
        [JsonProperty("word")]
        public string Word { get; set; }


        [JsonProperty("country")]
        public string Country { get; set; }


        [JsonProperty("source")]
        public int Source { get; set; }


        [JsonProperty("type")]
        public int Type { get; set; }


        [JsonProperty("page")]
        public int Page { get; set; } = 1;


        [JsonProperty("perpage")]
        public int Perpage { get; set; } = 10;


    }
}
