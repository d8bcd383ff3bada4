/*
 * Reply carrying two flat string maps of statistics, one for today and one for yesterday.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Infrastructure.Models.Responses.Commoditys
{
    public class GetStatisticsResp:CommodityResponse
    {
        [JsonProperty("data")]
        public GetStatisticsData Data { get; set; }
    }

    public class GetStatisticsData
    {
        /// <summary>
        /// Keys are whatever the payload sends; the indexer throws KeyNotFoundException for an
        /// absent key, while TryGetValue returns false instead.
        /// </summary>
        [JsonProperty("todayData")]
        public Dictionary<string, string> TodayData { get; set; }

        [JsonProperty("yesterdayData")]
        public Dictionary<string, string> YesterdayData { get; set; }
    }
}
