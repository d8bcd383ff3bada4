/*
 * Covers listing records kept per mall and country, daily listing statistics and the description
 * template store, all through the commodity client. The listing tests add records for malls 31, 41
 * and 42, then check duplicate detection, lookup by platform listing id, per-mall lists and
 * deletion. Several endpoints return raw JObjects and throw on failure instead of returning Code
 * 201, so those cases use Assert.Throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Clients.Commoditys;
using Infrastructure.Exceptions;
using Infrastructure.Models.Clients;
using Infrastructure.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Infrastructure.Tests
{
    public class ListingTests
    {
        private readonly CommodityClient _client;

        public ListingTests()
        {
            Settings.Apply();
            _client = CommodityClient.GetInstance();
        }

        [Fact]
        public void ListingRecords()
        {
            // The first record starts with an empty listing id, filled in later by
            // UploadShopeeItemId. data holds the new record id.
            long id = (long)_client.SaveListingRecord(31, 1, "SKU-1", "Red dress", "", "MY", "mall-31", 300)["data"];
            _client.SaveListingRecord(31, 2, "SKU-2", "Blue dress", "L-2", "MY", "mall-31", 300);

            // The last argument picks the match: 1 matches the same SKU even with another title,
            // and 2 the same title even with another SKU. Status 1 means a duplicate, and Info
            // carries the existing record. Changing the second argument or the mall gives 0, so
            // the check is scoped to both.
            var bySku = _client.CheckListingRepeat(31, 1, "SKU-1", "Other title", "MY", 1).Data;
            Assert.Equal((1, id), (bySku.Status, (long)((JObject)bySku.Info)["id"]));
            Assert.Equal(1, _client.CheckListingRepeat(31, 1, "SKU-9", "Red dress", "MY", 2).Data.Status);
            Assert.Equal(0, _client.CheckListingRepeat(31, 1, "SKU-9", "Red dress", "MY", 1).Data.Status);
            Assert.Equal(0, _client.CheckListingRepeat(31, 2, "SKU-1", "Red dress", "MY", 1).Data.Status);
            Assert.Equal(0, _client.CheckListingRepeat(32, 1, "SKU-1", "Red dress", "MY", 1).Data.Status);

            // Sets listing id L-1 on the record found by mall, second argument and SKU, after
            // which it can be found by that listing id. Mall 31 then lists both records, and an
            // unknown SKU throws.
            _client.UploadShopeeItemId("31", "1", "SKU-1", "L-1");
            Assert.Equal(id, (long)_client.GetLastShopProductInfo("L-1")["data"]["id"]);
            Assert.Equal(2, (int)_client.MallAllList("31")["data"]["total"]);
            Assert.Throws<Exception>(() => _client.UploadShopeeItemId("31", "1", "SKU-9", "L-9"));

            // Deletes by mall and listing id pairs. Only L-2 is left, and looking up L-1 now
            // throws.
            _client.DeleteCloudItems(new List<Dictionary<string, string>> { new Dictionary<string, string> { ["sysMallId"] = "31", ["listingId"] = "L-1" } });
            var left = _client.MallAllList("31")["data"]["data"];
            Assert.Equal("L-2", (string)((JArray)left).Single()["listing_id"]);
            Assert.Throws<Exception>(() => _client.GetLastShopProductInfo("L-1"));
        }

        [Fact]
        public void Statistics()
        {
            _client.SaveListingRecord(41, 7, "SKU-7", "Green dress", "L-7", "TH", "mall-41", 300);
            _client.SaveListingRecord(42, 7, "SKU-8", "Pink dress", "L-8", "TH", "mall-42", 300);
            // TodayData is keyed by the records' shared second argument, "7", with the count "2"
            // as a string, summed over malls 41 and 42. Passing 0 leaves YesterdayData null.
            var withYesterday = _client.GetStatistics().Data;
            Assert.Equal("2", withYesterday.TodayData["7"]);
            Assert.False(withYesterday.YesterdayData.ContainsKey("7"));
            Assert.Null(_client.GetStatistics(0).Data.YesterdayData);

            // Swaps the shared static secret to force a refusal and restores it in finally, so
            // later calls are not refused.
            string secret = CommodityModel.CommodityClientSecret;
            CommodityModel.CommodityClientSecret = SafeUtil.AesEncrypt("wrong", "");
            try
            {
                Assert.Equal(201, _client.GetStatistics().Code);
            }
            finally
            {
                CommodityModel.CommodityClientSecret = secret;
            }
        }

        [Fact]
        public void DescriptionTemplates()
        {
            // Data is the template id. The list with "1" includes the new template and the list
            // with "0" does not. Lable is spelled as the model declares it.
            var saved = _client.UploadDescriptionTemplate("Summer", "<p>Light and cool</p>");
            Assert.Equal(200, saved.Code);
            string id = saved.Data.ToString();
            Assert.Contains(_client.DescriptionTemplateList("1").Data, t => t.Id.ToString() == id && t.Lable == "Summer");
            Assert.DoesNotContain(_client.DescriptionTemplateList("0").Data, t => t.Id.ToString() == id);
            Assert.Equal("<p>Light and cool</p>", _client.DescriptionTemplateDetail(id).Data.Description);
            Assert.Equal("Summer", (string)_client.GetDescriptionTempByID(id)["data"]["lable"]);

            // After the delete, the typed detail gives 201 and the raw lookup throws
            // CommodityException with "template <id> not found". A second delete gives 201.
            Assert.Equal(200, _client.DeleteDescriptionTemplate(id).Code);
            Assert.Equal(201, _client.DescriptionTemplateDetail(id).Code);
            Assert.Equal("template " + id + " not found", Assert.Throws<CommodityException>(() => _client.GetDescriptionTempByID(id)).Message);
            Assert.Equal(201, _client.DeleteDescriptionTemplate(id).Code);
        }
    }
}
