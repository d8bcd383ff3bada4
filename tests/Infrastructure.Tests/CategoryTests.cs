/*
 * Exercises the category service client against a live backing service: category chains and
 * attributes, the per-country category blacklist, banned words, platform category relations,
 * order-related uploads and the client secret check. xUnit builds a new class instance for each
 * test, so every test re-applies the shared settings and takes the same client singleton. Success
 * is read from Code, where 200 means the call worked and 201 marks a not-found, rejected or failed
 * call; payloads are read as JSON from Data. The assertions assume a category tree in which 300
 * sits under 20 under 1, and 40 under 2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infrastructure.Clients.Categorys;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Requests.CategoryServices;
using Infrastructure.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Infrastructure.Tests
{
    public class CategoryTests
    {
        private readonly CategoryServiceClient _client;

        public CategoryTests()
        {
            // Runs before the singleton is fetched, for every test, because xUnit constructs the
            // class anew per test.
            Settings.Apply();
            _client = CategoryServiceClient.GetInstance();
        }

        [Fact]
        public void CategoryInfoAndAttributes()
        {
            // Without a third argument the result is the ancestor chain from the root down to 300
            // (1, 20, 300) as an array. With "0" the same call yields a single object whose name
            // is checked.
            var chain = _client.GetCategoryInfo("MY", 300);
            Assert.Equal(200, chain.Code);
            Assert.Equal(new long[] { 1, 20, 300 }, chain.Data.Select(c => (long)c["id"]));
            Assert.Equal("Maxi Dresses", (string)_client.GetCategoryInfo("MY", 300, "0").Data["name"]);
            Assert.Equal(new[] { "Material", "Sleeve" }, _client.GetAttributeInfo("MY", 300).Data.Select(a => (string)a["name"]));
            // An unknown category id such as 9999 gives Code 201 for both the info lookup and the
            // attribute lookup, not an exception.
            Assert.Equal(201, _client.GetCategoryInfo("MY", 9999).Code);
            Assert.Equal(201, _client.GetAttributeInfo("MY", 9999).Code);
        }

        /// <summary>
        /// Builds a blacklist query, asserts 200 and returns the category_id of each row in
        /// Data["data"] in response order. A categoryId of 0 applies no category filter (see the
        /// first two asserts in CategoryBlacklist). ParentCategoryTree is set only when a tree is
        /// passed, so a null tree leaves the request's own default in place.
        /// </summary>
        private List<long> Listed(string country, int categoryId = 0, List<int> tree = null, int page = 1, int perpage = 10)
        {
            var req = new GetCategoryBlackListReq { Country = country, CategoryId = categoryId, Page = page, Perpage = perpage };
            if (tree != null) req.ParentCategoryTree = tree;
            var resp = _client.GetCategoryBlackList(req);
            Assert.Equal(200, resp.Code);
            return resp.Data["data"].Select(r => (long)r["category_id"]).ToList();
        }

        [Fact]
        public void CategoryBlacklist()
        {
            // Each add takes the category id as a string, the country and the ancestor path ending
            // in the category itself. added.Data is the new record id, kept for the delete at the
            // end.
            var added = _client.AddCategoryBlackInfo("300", "MY", new List<int> { 1, 20, 300 });
            Assert.Equal(200, added.Code);
            _client.AddCategoryBlackInfo("40", "MY", new List<int> { 2, 40 });
            _client.AddCategoryBlackInfo("20", "VN", new List<int> { 1, 20 });

            // Rows come back in insertion order (300 before 40). A tree of 1, 20 matches 300 by
            // its path prefix, while 1, 2 matches nothing. Page 2 at one per page is the second
            // row, 40. A null country lists across countries, so VN's 20 appears.
            Assert.Equal(new long[] { 300, 40 }, Listed("MY"));
            Assert.Equal(new long[] { 300 }, Listed("MY", 300));
            Assert.Equal(new long[] { 300 }, Listed("MY", tree: new List<int> { 1, 20 }));
            Assert.Empty(Listed("MY", tree: new List<int> { 1, 2 }));
            Assert.Equal(new long[] { 40 }, Listed("MY", page: 2, perpage: 1));
            Assert.Contains(20L, Listed(null));

            // VN 301 counts as blacklisted although only 20 was added in VN, so the check reaches
            // past exact ids. MY 20 is false, so the ancestors of a listed category are not
            // blacklisted.
            Assert.True((bool)_client.IsCategoryBlackList("MY", 300).Data);
            Assert.False((bool)_client.IsCategoryBlackList("MY", 20).Data);
            Assert.True((bool)_client.IsCategoryBlackList("VN", 301).Data);
            Assert.False((bool)_client.IsCategoryBlackList("VN", 40).Data);

            // Deleting by record id removes 300 from both the check and the listing. A second
            // delete of the same id gives 201.
            Assert.Equal(200, _client.DeleteCategoryBlackInfo((int)added.Data).Code);
            Assert.False((bool)_client.IsCategoryBlackList("MY", 300).Data);
            Assert.Equal(new long[] { 40 }, Listed("MY"));
            Assert.Equal(201, _client.DeleteCategoryBlackInfo((int)added.Data).Code);
        }

        [Fact]
        public void BannedWords()
        {
            // fake.Data is the record id used by the delete below. The type "1" matches the Type =
            // 1 filter that Words uses.
            var fake = _client.AddBannedWord("fake", "PH", "1");
            _client.AddBannedWord("replica", "PH", "1");
            _client.AddBannedWord("fake", "ID", "1");
            // Local helper that filters by word, country and type 1 and returns the word of each
            // row in order. A null word or country leaves that filter open.
            List<string> Words(string word, string country, int perpage = 10) =>
                _client.GetBannedWordList(new GetBannedWordListReq { Word = word, Country = country, Perpage = perpage, Type = 1 })
                    .Data["data"].Select(w => (string)w["word"]).ToList();

            // "plic" finds "replica", so Word matches a substring. A null country spans countries,
            // which gives PH's and ID's "fake".
            Assert.Equal(new[] { "replica" }, Words("plic", "PH"));
            Assert.Equal(new[] { "fake", "replica" }, Words(null, "PH"));
            Assert.Equal(new[] { "fake", "fake" }, Words("fak", null));
            // total counts every match regardless of Perpage = 1, here both PH words. This request
            // sets no Type.
            Assert.Equal(2, (int)_client.GetBannedWordList(new GetBannedWordListReq { Country = "PH", Perpage = 1 }).Data["total"]);
            // Type "1" returns both PH words and type "2" none, so the third argument filters by
            // type.
            Assert.Equal(2, _client.GetAllBannedWords("PH", "0", "1").Data.Count());
            Assert.Empty(_client.GetAllBannedWords("PH", "0", "2").Data);

            // The method name is spelled as the client declares it. Deleting fake leaves only
            // replica for PH.
            Assert.Equal(200, _client.DeleteDannedWord((int)fake.Data).Code);
            Assert.Equal(new[] { "replica" }, Words(null, "PH"));
        }

        [Fact]
        public void CategoryRelations()
        {
            // Saves a relation from category 300 in MY on platform 1 to platform category 9001,
            // with one attribute, then reads it back by category, country and platform.
            var attribute = new SaveCategoryRelationCategoryAttributes { AttributeId = "301", AttributeName = "Material", ValueId = "1", Value = "Cotton" };
            var saved = _client.SaveCategoryRelation(new SaveCategoryRelationReq
            {
                RelationCategoryId = 300, Country = "MY", PlatformId = 1, PlatformCategoryId = 9001,
                CategoryAttributes = new List<SaveCategoryRelationCategoryAttributes> { attribute },
            });
            Assert.Equal(200, saved.Code);
            var relation = _client.GetCategoryRelation(300, "MY", 1).Data;
            Assert.Equal(9001, (long)relation["platform_category_id"]);
            Assert.Equal("Cotton", (string)relation["category_attributes"][0]["value"]);

            // An empty country saves a common relation with no attributes. The extra "1" lets the
            // SG lookup fall back to it, with category_attributes null. Without the flag SG has no
            // relation of its own and gives 201.
            _client.SaveCategoryRelation(new SaveCategoryRelationReq { RelationCategoryId = 300, Country = "", PlatformId = 1, PlatformCategoryId = 9002 });
            var common = _client.GetCategoryRelation(300, "SG", 1, "1").Data;
            Assert.Equal(9002, (long)common["platform_category_id"]);
            Assert.Equal(JTokenType.Null, common["category_attributes"].Type);
            Assert.Equal(201, _client.GetCategoryRelation(300, "SG", 1).Code);

            // Reads every file under the Logs folder of the app base directory and expects one to
            // hold the client's request-data marker text together with 9001. This shows the save
            // request was logged. GetFiles throws if the folder does not exist.
            var logs = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs")).Select(File.ReadAllText);
            Assert.Contains(logs, l => l.Contains("请求数据【") && l.Contains("9001"));
        }

        [Fact]
        public void OrderUploads()
        {
            // The second logistics call returns 3 after adding one entry, so the count is
            // cumulative for merchant 7 and "m7" and not per call. The other uploads return the
            // number of entries they received so far, and input that is not JSON gives 201.
            Assert.Equal(2, (int)_client.SaveLogisticsInfo(7, "m7", "[{\"sn\":\"A1\"},{\"sn\":\"A2\"}]").Data);
            Assert.Equal(3, (int)_client.SaveLogisticsInfo(7, "m7", "[{\"sn\":\"A3\"}]").Data);
            Assert.Equal(1, (int)_client.SaveFaceSheetInfo(7, "m7", "[{\"sn\":\"A1\",\"pdf\":\"x\"}]").Data);
            Assert.Equal(2, (int)_client.SaveOrder(7, "m7", "[{\"sn\":\"A1\"},{\"sn\":\"A2\"}]").Data);
            Assert.Equal(1, (int)_client.SaveAfterOrder(8, "m8", "[{\"sn\":\"R1\"}]").Data);
            Assert.Equal(201, _client.SaveOrder(7, "m7", "not json").Code);
        }

        [Fact]
        public void WrongSecretIsRefused()
        {
            // The secret is a static shared by every user of the model. It is swapped for an
            // encryption of a different value so the service refuses the call with 201. The
            // finally block restores it even if the assert fails, and the last line checks that
            // the restored secret works again.
            string secret = CategoryServiceModel.CategoryServiceClientSecret;
            CategoryServiceModel.CategoryServiceClientSecret = SafeUtil.AesEncrypt("wrong", "");
            try
            {
                Assert.Equal(201, _client.GetCategoryInfo("MY", 300).Code);
            }
            finally
            {
                CategoryServiceModel.CategoryServiceClientSecret = secret;
            }
            Assert.Equal(200, _client.GetCategoryInfo("MY", 300).Code);
        }
    }
}
