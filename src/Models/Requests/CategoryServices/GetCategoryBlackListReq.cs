/*
 * Query body for a category blacklist page, defaulting to page 1 with 10 per page. Unset
 * CategoryId and Type are sent as 0.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Infrastructure.Models.Requests.CategoryServices
{
    public class GetCategoryBlackListReq
    {
        [JsonProperty("country")]
        public string Country { get; set; }


        [JsonProperty("categoryId")]
        public int CategoryId { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }


        [JsonProperty("page")]
        public int Page { get; set; } = 1;


        [JsonProperty("perpage")]
        public int Perpage { get; set; } = 10;

        /// <summary>
        /// Starts as an empty list, so it serializes as an empty array rather than null.
        /// </summary>
        [JsonProperty("parentCategoryTree")]
        public List<int> ParentCategoryTree { get; set; } = new List<int>();


    }
}
