/*
 * Drives the commodity client through collected goods: upload, search, detail views, translation,
 * editing, SKU changes, featuring and deletion. The static Upload helper is the common entry
 * point, and the image tests use it too. It posts one fixed goods shape with a chosen title,
 * price, category and external goods id and returns the system id. Tests then read results back
 * through GetPrivateSelectionById or the raw JObject endpoints. An unknown id such as 999999 is
 * expected to give Code 201 on typed endpoints and an exception on several raw ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Clients.Commoditys;
using Infrastructure.Models.Requests.Commoditys;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Infrastructure.Tests
{
    public class GoodsTests
    {
        private readonly CommodityClient _client;

        public GoodsTests()
        {
            Settings.Apply();
            _client = CommodityClient.GetInstance();
        }

        /// <summary>
        /// Uploads collected goods with two SKUs (Red/S, Blue/S), two main images and a description image.
        /// </summary>
        internal static long Upload(string title, double price = 10, long categoryId = 300, long goodsId = 5001)
        {
            // Both SKUs share spec2 "S", so the size tier holds one value. The blue SKU is priced
            // one above price, and the main images are main1 then main2. resp.Data carries the new
            // system goods id.
            var resp = CommodityClient.GetInstance().UploadCollectGoods(new Dictionary<string, object>
            {
                ["goods_id"] = goodsId, ["source"] = 1, ["category_id"] = categoryId, ["category_name"] = "Maxi Dresses",
                ["short_title"] = "Dress", ["title"] = title, ["language"] = "zh", ["description"] = "A long dress",
                ["spec1"] = "Color", ["spec2"] = "Size", ["stock"] = 30, ["price"] = price, ["weight"] = 0.5,
                ["long"] = 30, ["width"] = 20, ["height"] = 5, ["sales"] = 12,
                ["skus"] = new[]
                {
                    new { sku_sn = "R-S", sku_spec1 = "Red", sku_spec2 = "S", sku_price = price, sku_stock = 10, sku_image = "http://img/red.png" },
                    new { sku_sn = "B-S", sku_spec1 = "Blue", sku_spec2 = "S", sku_price = price + 1, sku_stock = 20, sku_image = "http://img/blue.png" },
                },
                ["images"] = new[] { "http://img/main1.png", "http://img/main2.png" },
                ["descImages"] = new[] { "http://img/desc1.png" },
                ["goodsExtraInfo"] = new { origin = "CN" },
            });
            Assert.Equal(200, resp.Code);
            return (long)resp.Data;
        }

        /// <summary>
        /// Starts every query from the keyword "Searchable" so that goods uploaded by other tests,
        /// whose titles lack it, stay out. The action then overrides fields, 200 is asserted, and
        /// ids are returned in response order.
        /// </summary>
        private List<long> Search(Action<GetCollectGoodsV2Req> filter)
        {
            var req = new GetCollectGoodsV2Req { Keyword = "Searchable" };
            filter(req);
            var resp = _client.GetCollectGoodsV2(req);
            Assert.Equal(200, resp.Code);
            return resp.Data.Data.Select(d => (long)d.Id).ToList();
        }

        [Fact]
        public void CollectAndFindGoods()
        {
            // cheap is 10 in category 300. dear is 99 in category 301 and is the only featured
            // one, so each filter below selects exactly one of them. Unfiltered results come in
            // upload order.
            long cheap = Upload("Searchable cheap dress", 10, 300);
            long dear = Upload("Searchable silk dress", 99, 301);
            _client.MarkPreferredGoods(new List<long> { dear }, "1");

            Assert.Equal(new[] { cheap, dear }, Search(r => { }));
            Assert.Equal(new[] { dear }, Search(r => r.Keyword = "Searchable silk"));
            Assert.Equal(new[] { cheap }, Search(r => r.MaxPrice = 50));
            Assert.Equal(new[] { dear }, Search(r => { r.MinPrice = 50; r.MaxPrice = 100; }));
            Assert.Equal(new[] { dear }, Search(r => r.CategoryId = 301));
            Assert.Equal(new[] { dear }, Search(r => r.IsFeatured = 1));
            // Category 40 and the keyword "Searchable nothing" match neither upload, so the
            // results are empty.
            Assert.Empty(Search(r => r.CategoryId = 40));
            Assert.Empty(Search(r => r.Keyword = "Searchable nothing"));
            // With one per page, page 2 holds the second item, dear. LastPage is Total / Perpage
            // rounded up: 2 / 1 gives 2. The list image is the first main image.
            Assert.Equal(new[] { dear }, Search(r => { r.Page = 2; r.Perpage = 1; }));
            var page = _client.GetCollectGoodsV2(new GetCollectGoodsV2Req { Keyword = "Searchable", Perpage = 1 }).Data;
            Assert.Equal(2, page.Total);
            Assert.Equal(2, page.LastPage);
            Assert.Equal("http://img/main1.png", page.Data[0].Image);
        }

        [Fact]
        public void GoodsDetail()
        {
            // Images and Itemmodels keep upload order. Variation lists the distinct spec1 values
            // (Red, Blue), Size the distinct spec2 values (S), and Spec1 the spec name "Color".
            // Blue/S therefore has TierIndex 1, 0: position 1 in Variation and 0 in Size.
            long id = Upload("Detailed dress");
            var detail = _client.GetPrivateSelectionById(id).Data;
            Assert.Equal("Detailed dress", detail.Title);
            Assert.Equal(new[] { "http://img/main1.png", "http://img/main2.png" }, detail.Images);
            Assert.Equal(new[] { "R-S", "B-S" }, detail.Itemmodels.Select(s => s.SkuSn));
            Assert.Equal(new[] { 1, 0 }, detail.Itemmodels[1].TierIndex);
            Assert.Equal(new[] { "Red", "Blue" }, detail.TierVariation.Variation);
            Assert.Equal(new[] { "S" }, detail.TierVariation.Size);
            Assert.Equal("Color", detail.TierVariation.Spec1);
            // The Two variant returns TierVariation as JSON keyed "Variation". GetDetailInfo
            // returns the raw response object.
            Assert.Equal(new[] { "Red", "Blue" }, _client.GetPrivateSelectionByIdTwo(id).Data.TierVariation["Variation"].Values<string>());
            Assert.Equal("Detailed dress", (string)_client.GetDetailInfo(id)["data"]["title"]);

            // Typed lookups report a missing id as 201 with a message. GetDetailInfo throws
            // instead, and Assert.Throws requires exactly Exception, not a subclass.
            var missing = _client.GetPrivateSelectionById(999999);
            Assert.Equal(201, missing.Code);
            Assert.Equal("goods 999999 not found", missing.Msg);
            Assert.Equal(201, _client.GetPrivateSelectionByIdTwo(999999).Code);
            Assert.Contains("goods 999999 not found", Assert.Throws<Exception>(() => _client.GetDetailInfo(999999)).Message);
        }

        [Fact]
        public void Translation()
        {
            // The external goods id 7001 is what GetPrivateSelectionByGoodsId later looks up, as a
            // string.
            long id = Upload("Translated dress", goodsId: 7001);
            var needed = _client.GetNeededTranslateInfo(id).Data;
            Assert.Equal("Translated dress", needed.Title);
            Assert.Equal("A long dress", needed.Description);
            Assert.Equal(new[] { "Red", "Blue" }, needed.TierVariation.Variation);
            Assert.Equal(new[] { "Red", "Blue" }, needed.Itemmodels.Select(s => s.SkuSpec1));
            Assert.Equal("Size", _client.GetNeededTranslateInfoTwo(id).Data.Spec2);

            // The saved translation comes back in Data. An unknown SysGoodsId gives 201.
            var saved = _client.SaveTranslationData(new SaveTranslationDataReq { SysGoodsId = id, Title = "Robe longue", ShortTitle = "Robe", Description = "Une robe", Language = "fr", Spec1 = "Couleur", Spec2 = "Taille" });
            Assert.Equal(200, saved.Code);
            Assert.Equal("Robe longue", saved.Data.Title);
            Assert.Equal(201, _client.SaveTranslationData(new SaveTranslationDataReq { SysGoodsId = 999999, Language = "fr" }).Code);

            // French returns the translated fields, including spec1 inside tier_variation. German
            // has no translation, so the original title comes back. An unknown goods id throws
            // exactly Exception.
            var translated = _client.GetPrivateSelectionByGoodsId("7001", "fr")["data"];
            Assert.Equal(("Robe longue", "Robe", "Couleur", "Taille"), ((string)translated["title"], (string)translated["short_title"], (string)translated["spec1"], (string)translated["spec2"]));
            Assert.Equal("Couleur", (string)translated["tier_variation"]["spec1"]);
            Assert.Equal("Translated dress", (string)_client.GetPrivateSelectionByGoodsId("7001", "de")["data"]["title"]);
            Assert.Throws<Exception>(() => _client.GetPrivateSelectionByGoodsId("123456789", "fr"));
            Assert.Equal(201, _client.GetNeededTranslateInfo(999999).Code);
        }

        [Fact]
        public void EditGoods()
        {
            long id = Upload("Plain dress");
            // Weight is sent as the string "1.5" and read back as 1.5. Only the title changed, so
            // IsEditTitle becomes 1 while IsEditDescription stays 0 and the description is
            // untouched.
            Assert.Equal(200, _client.UpdateGoods(new UpdateGoodsReq { SysGoodsId = id, Title = "Edited dress", Weight = "1.5" }).Code);
            var detail = _client.GetPrivateSelectionById(id).Data;
            Assert.Equal(("Edited dress", 1.5, 1, 0), (detail.Title, detail.Weight, detail.IsEditTitle, detail.IsEditDescription));
            Assert.Equal("A long dress", detail.Description);

            // Only the keys in the dictionary change. The earlier title stays, and editing the
            // description sets IsEditDescription to 1. An unknown id gives 201.
            var resp = _client.UpdateCollectGoodsInfo(new Dictionary<string, object> { ["sysGoodsId"] = id, ["description"] = "Shorter", ["spec1"] = "Colour" });
            Assert.Equal(200, resp.Code);
            detail = _client.GetPrivateSelectionById(id).Data;
            Assert.Equal(("Edited dress", "Shorter", "Colour", 1), (detail.Title, detail.Description, detail.Spec1, detail.IsEditDescription));
            Assert.Equal("Shorter", (string)_client.GetGoodsDescription(id).Data["description"]);
            Assert.Equal(201, _client.UpdateCollectGoodsInfo(new Dictionary<string, object> { ["sysGoodsId"] = 999999, ["title"] = "x" }).Code);
        }

        [Fact]
        public void Skus()
        {
            long id = Upload("Sku dress");
            // SKU ids come from the raw detail in upload order, red then blue.
            var skus = _client.GetSkuDetail(id)["data"]["itemmodels"];
            long red = (long)skus[0]["id"], blue = (long)skus[1]["id"];
            // Only sku_price is sent, so the update is partial. An unknown SKU id throws
            // CommodityException instead of returning 201.
            _client.UploadUpdatedSku(new List<object> { new { id = red, sku_price = 15.5 } });
            Assert.Equal(15.5, _client.GetPrivateSelectionById(id).Data.Itemmodels[0].SkuPrice);
            Assert.Throws<Infrastructure.Exceptions.CommodityException>(() => _client.UploadUpdatedSku(new List<object> { new { id = 999999, sku_price = 1 } }));

            // Id 0 creates a new SKU, appended as G-M. A known id updates that SKU, so blue's
            // stock becomes 40. Red is not in the list but stays, so leaving a SKU out does not
            // delete it. Size grows to S, M.
            var saved = _client.SaveAndUpdateSkuDatas(id, new List<SaveAndUpdateSkuDatasSkuList>
            {
                new SaveAndUpdateSkuDatasSkuList { Id = 0, SkuSn = "G-M", SkuSpec1 = "Green", SkuSpec2 = "M", SkuPrice = 12, SkuStock = 3 },
                new SaveAndUpdateSkuDatasSkuList { Id = blue, SkuSn = "B-S", SkuSpec1 = "Blue", SkuSpec2 = "S", SkuPrice = 11, SkuStock = 40 },
            });
            Assert.Equal(200, saved.Code);
            var detail = _client.GetPrivateSelectionById(id).Data;
            Assert.Equal(new[] { "R-S", "B-S", "G-M" }, detail.Itemmodels.Select(s => s.SkuSn));
            Assert.Equal(40, detail.Itemmodels[1].SkuStock);
            Assert.Equal(new[] { "S", "M" }, detail.TierVariation.Size);

            // The SKU id is passed as a string. Deleting red a second time throws
            // CommodityException.
            _client.DeleteCollectGoodsSku(red.ToString());
            Assert.Equal(new[] { "B-S", "G-M" }, _client.GetPrivateSelectionById(id).Data.Itemmodels.Select(s => s.SkuSn));
            Assert.Throws<Infrastructure.Exceptions.CommodityException>(() => _client.DeleteCollectGoodsSku(red.ToString()));
        }

        [Fact]
        public void MarkAndDeleteGoods()
        {
            long id = Upload("Marked dress"), other = Upload("Deleted dress");
            // Data is "2" when goods are first marked, "1" when they are already marked, and "3"
            // for an unknown id. The marked goods then show up in a featured search.
            Assert.Equal("2", _client.MarkPreferredGoods(new List<long> { id }, "1").Data);
            Assert.Equal("1", _client.MarkPreferredGoods(new List<long> { id }, "1").Data);
            Assert.Equal("3", _client.MarkPreferredGoods(new List<long> { 999999 }, "1").Data);
            Assert.Contains(id, _client.GetCollectGoodsV2(new GetCollectGoodsV2Req { Keyword = "Marked", IsFeatured = 1 }).Data.Data.Select(d => (long)d.Id));

            // Data is the number of goods deleted. The deleted goods then give 201 while the other
            // goods remain.
            Assert.Equal(1, (int)_client.DeleteCollectGoodsInfo(new List<long> { other }).Data);
            Assert.Equal(201, _client.GetPrivateSelectionById(other).Code);
            Assert.Equal(200, _client.GetPrivateSelectionById(id).Code);
        }
    }
}
