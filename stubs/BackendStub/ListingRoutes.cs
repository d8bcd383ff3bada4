// Stand-in for the commodity service's listing records and description templates, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackendStub
{
    public partial class StubServer
    {
        private readonly List<JObject> _listings = new List<JObject>();
        private readonly List<JObject> _templates = new List<JObject>();

        private void AddListingRoutes()
        {
            Route("commodity/listingRecord/save", c => Save(_listings, new JObject
            {
                ["sys_mall_id"] = c.Id("sysMallId"),
                ["platform_type"] = c.Int("platformType", 0),
                ["item_sku"] = c.P("itemSku"),
                ["title"] = c.P("title"),
                ["country"] = c.P("country"),
                ["listing_id"] = c.P("listingId"),
                ["mall_id"] = c.P("mallId"),
                ["uuid"] = c.Int("uuid", 0),
                ["category_id"] = (long)c.Num("categoryId"),
                ["sku_datas"] = c.P("skuDatas"),
            })["id"]);
            // dimension 1 looks for the same itemSku, otherwise the same title, in the same mall and platform.
            Route("commodity/listingRecord/checkIsExist", c =>
            {
                bool bySku = c.P("dimension") == "1";
                JObject record = _listings.FirstOrDefault(r => SameListing(r, c, "platformType")
                    && (string)r[bySku ? "item_sku" : "title"] == c.P(bySku ? "itemSku" : "title"));
                return new JObject { ["status"] = record == null ? 0 : 1, ["info"] = record };
            });
            Route("commodity/listingRecord/updateListingId", c =>
            {
                JObject record = Find(_listings, r => SameListing(r, c, "sourcePlatformType") && (string)r["item_sku"] == c.P("itemSku"), "listing record");
                record["listing_id"] = c.Need("listingId");
                record["updated_at"] = Now();
                return record;
            });
            Route("commodity/listingRecord/detailByListingId", c => Find(_listings, r => (string)r["listing_id"] == c.Need("listingId"), "listing " + c.P("listingId")));
            Route("commodity/listingRecord/listBySysMallId", c => Page(_listings.Where(r => (string)r["sys_mall_id"] == c.Need("sysMallId")), c));
            Route("commodity/listingRecord/delete", c => c.Json("itemList").Sum(item => _listings.RemoveAll(r =>
                (string)r["sys_mall_id"] == (string)item["sysMallId"] && (string)r["listing_id"] == (string)item["listingId"])));
            Route("commodity/listingRecord/getStatistics", c =>
            {
                var statistics = new JObject { ["todayData"] = CountByPlatform(DateTime.Today) };
                if (c.Int("withYesterday", 0) == 1) statistics["yesterdayData"] = CountByPlatform(DateTime.Today.AddDays(-1));
                return statistics;
            });

            Route("commodity/privateSelection/saveTemplate", c => Save(_templates, new JObject
            {
                ["lable"] = c.Need("lableName"),
                ["description"] = c.P("description"),
                ["type"] = c.Int("templateType", 1),
                ["uid"] = c.Int("muid", 0),
                ["uuid"] = c.Int("uuid", 0),
            })["id"]);
            Route("commodity/privateSelection/getTemplate", c => _templates.Where(t => Is(t, "uuid", c.P("uuid")) && (string)t["type"] == c.P("templateType")).ToList());
            Route("commodity/privateSelection/templateDetail", c => Find(_templates, c.Id("id"), "template " + c.P("id")));
            Route("commodity/privateSelection/deleteTemplate", c => Delete(_templates, c.Id("id"), "template " + c.P("id")));
        }

        private static bool SameListing(JObject record, Call call, string platformParameter)
        {
            return (string)record["sys_mall_id"] == call.P("sysMallId") && (string)record["platform_type"] == call.P(platformParameter);
        }

        /// <summary>
        /// How many records were saved on that day, by platform type, as strings.
        /// </summary>
        private JObject CountByPlatform(DateTime day)
        {
            return new JObject(_listings.Where(r => ((string)r["created_at"]).StartsWith(day.ToString("yyyy-MM-dd")))
                .GroupBy(r => (string)r["platform_type"]).Select(g => new JProperty(g.Key, g.Count().ToString())));
        }
    }
}
