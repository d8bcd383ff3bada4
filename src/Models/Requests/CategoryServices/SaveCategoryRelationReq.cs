/*
 * Request body that links a platform category in a country to a relation category, with attribute
 * values. Category ids are long and platform is an int. Attribute ids, names and values are
 * strings. The attribute list starts empty and each Value starts as an empty string, so both
 * serialize as empty rather than null when left unset.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Infrastructure.Models.Requests.CategoryServices
{
    public class SaveCategoryRelationReq
    {
        [JsonProperty("relationCategoryId")]
        public long RelationCategoryId { get; set; }


        [JsonProperty("country")]
        public string Country { get; set; }


        [JsonProperty("platformId")]
        public int PlatformId { get; set; }


        [JsonProperty("platformCategoryId")]
        public long PlatformCategoryId { get; set; }


        /// <summary>
        /// Initialized empty so adding attributes needs no null check.
        /// </summary>
        [JsonProperty("categoryAttributes")]
        public List<SaveCategoryRelationCategoryAttributes> CategoryAttributes { get; set; } = new List<SaveCategoryRelationCategoryAttributes>();

    }

    public class SaveCategoryRelationCategoryAttributes
    {
        [JsonProperty("attributeId")]
        public string AttributeId { get; set; }


        [JsonProperty("attributeName")]
        public string AttributeName { get; set; }


        [JsonProperty("valueId")]
        public string ValueId { get; set; }


        /// <summary>
        /// Defaults to empty so an unset value is sent as "" instead of null.
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; } = "";
    }
}
