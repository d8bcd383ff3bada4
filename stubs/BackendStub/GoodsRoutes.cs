// Stand-in for the commodity service's collected goods: goods with their SKUs and images, search,
// details, translations, edits and the featured mark, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackendStub
{
    public partial class StubServer
    {
        private static readonly string[] SkuFields = { "sku_sn", "sku_spec1", "sku_spec2", "sku_price", "sku_stock", "sku_image" };
        private readonly List<JObject> _goods = new List<JObject>();
        private readonly Dictionary<string, JObject> _translations = new Dictionary<string, JObject>();

        private void AddGoodsRoutes()
        {
            Route("commodity/privateSelection/saveGoods", c => Save(_goods, new JObject
            {
                ["goods_id"] = c.Id("goodsId"),
                ["uuid"] = c.Int("uuid", 0),
                ["uid"] = c.Int("muid", 0),
                ["pid"] = 0,
                ["source"] = c.Int("source", 0),
                ["category_id"] = (long)c.Num("categoryId"),
                ["category_name"] = c.P("categoryName"),
                ["short_title"] = c.P("shortTitle"),
                ["title"] = c.Need("title"),
                ["language"] = c.P("language"),
                ["description"] = c.P("description"),
                ["spec1"] = c.P("spec1"),
                ["spec2"] = c.P("spec2"),
                ["stock"] = c.Int("stock", 0),
                ["price"] = c.Num("price"),
                ["weight"] = c.Num("weight"),
                ["long"] = c.Num("long"),
                ["width"] = c.Num("width"),
                ["height"] = c.Num("height"),
                ["sales"] = c.Int("sales", 0),
                ["is_featured"] = "0",
                ["is_edit_title"] = 0,
                ["is_edit_description"] = 0,
                ["is_badword"] = "0",
                ["is_blacklist"] = "0",
                ["size_image_id"] = 0,
                ["extra_info"] = c.P("goodsExtraInfo"),
                ["images1"] = new JArray(Items(c.Json("images")).Select(url => NewImage((string)url))),
                ["descImages"] = new JArray(Items(c.Json("descImages")).Select(url => NewImage((string)url))),
                ["sizeImages"] = new JArray(),
                ["itemmodels"] = new JArray(Items(c.Json("skus")).Select(s => MergeSku(new JObject { ["id"] = NextId() }, (JObject)s))),
            })["id"]);

            Route("commodity/privateSelection/searchGoods", c =>
            {
                string keyword = c.P("keyword") ?? "", start = c.P("startTime"), end = c.P("endTime");
                string dateField = c.P("timeType") == "updated_at" ? "updated_at" : "created_at";
                double min = string.IsNullOrEmpty(c.P("minPrice")) ? double.MinValue : c.Num("minPrice");
                double max = string.IsNullOrEmpty(c.P("maxPrice")) ? double.MaxValue : c.Num("maxPrice");
                return Page(_goods.Where(g => Is(g, "uuid", c.P("uuid")) && Is(g, "goods_id", c.P("goodsId"))
                        && Is(g, "language", c.P("language")) && Is(g, "source", c.P("source")) && Is(g, "category_id", c.P("categoryId"))
                        && Is(g, "is_edit_title", c.P("isEditTitle")) && Is(g, "is_edit_description", c.P("isEditDescription"))
                        && (c.P("isFeatured") != "1" || (string)g["is_featured"] == "1")
                        && ((string)g["title"]).Contains(keyword) && (double)g["price"] >= min && (double)g["price"] <= max
                        && (string.IsNullOrEmpty(start) || DateTime.Parse((string)g[dateField]) >= DateTime.Parse(start))
                        && (string.IsNullOrEmpty(end) || DateTime.Parse((string)g[dateField]) <= DateTime.Parse(end)))
                    .Select(g => new JObject(g) { ["image"] = g["images1"].Select(i => i["img"]).FirstOrDefault() }), c);
            });

            Route("commodity/privateSelection/detailById", c => Detail(Goods(c.Id("sysGoodsId"))));
            // A saved translation in that language lays its fields over the goods, the tier variation's spec names too.
            Route("commodity/privateSelection/detailByGoodsId", c =>
            {
                var goods = (JObject)Find(Enumerable.Reverse(_goods), g => (string)g["goods_id"] == c.Need("goodsId"), "goods " + c.P("goodsId")).DeepClone();
                if (_translations.TryGetValue(goods["id"] + "/" + c.P("language"), out JObject translation))
                {
                    foreach (string field in new[] { "title", "shortTitle", "description", "language", "spec1", "spec2" })
                    {
                        goods[field == "shortTitle" ? "short_title" : field] = translation[field];
                    }
                }
                return Detail(goods);
            });
            Route("commodity/privateSelection/getSkuDetail", c => Pick(Detail(Goods(c.Id("sysGoodsId"))), "id", "spec1", "spec2", "itemmodels", "tier_variation"));
            Route("commodity/privateSelection/getGoodsDescription", c => Pick(Detail(Goods(c.Id("sysGoodsId"))), "id", "description", "descImages"));
            Route("commodity/privateSelection/translationDataById", c => Pick(Detail(Goods(c.Id("sysGoodsId"))),
                "id", "goods_id", "pid", "source", "title", "description", "spec1", "spec2", "itemmodels", "tier_variation"));

            Route("commodity/privateSelection/saveTranslationData", c =>
            {
                var translation = new JObject { ["sysGoodsId"] = Goods(c.Id("sysGoodsId"))["id"] };
                foreach (string field in new[] { "title", "shortTitle", "description", "language", "spec1", "spec2", "skuSpecs" })
                {
                    translation[field] = c.P(field);
                }
                _translations[translation["sysGoodsId"] + "/" + c.Need("language")] = translation;
                return translation;
            });
            Route("commodity/privateSelection/deleteGoodsByIds", c =>
            {
                var ids = c.Need("sysGoodsIds").Split(',').Select(long.Parse).ToList();
                return _goods.RemoveAll(g => ids.Contains((long)g["id"]));
            });
            // Only the fields sent change; a changed title or description is marked as edited.
            Route("commodity/privateSelection/updateGoods", c =>
            {
                JObject goods = Goods(c.Id("sysGoodsId"));
                foreach (string field in new[] { "title", "description" }.Where(f => !string.IsNullOrEmpty(c.P(f)) && (string)goods[f] != c.P(f)))
                {
                    goods["is_edit_" + field] = 1;
                }
                foreach (string field in new[] { "title", "description", "spec1", "spec2" }.Where(f => !string.IsNullOrEmpty(c.P(f))))
                {
                    goods[field] = c.P(field);
                }
                foreach (string field in new[] { "weight", "long", "width", "height" }.Where(f => !string.IsNullOrEmpty(c.P(f))))
                {
                    goods[field] = c.Num(field);
                }
                goods["updated_at"] = Now();
                return true;
            });

            Route("commodity/privateSelection/updateSkuById", c =>
            {
                JToken list = c.Json("skuList");
                foreach (JObject sku in list) MergeSku(Sku((long)sku["id"]), sku);
                return list.Count();
            });
            // An id of 0 adds a SKU; any other id updates that SKU of the goods.
            Route("commodity/privateSelection/saveAndUpdateSkuDatas", c =>
            {
                var skus = (JArray)Goods(c.Id("sysGoodsId"))["itemmodels"];
                var ids = new JArray();
                foreach (JObject sku in c.Json("skuList"))
                {
                    JObject target = (long)sku["id"] == 0 ? new JObject { ["id"] = NextId() } : Find(skus.Cast<JObject>(), (long)sku["id"], "sku");
                    if (target.Parent == null) skus.Add(target);
                    ids.Add(MergeSku(target, sku)["id"]);
                }
                return ids;
            });
            Route("commodity/privateSelection/deleteGoodsSkuById", c =>
            {
                Sku(c.Id("skuId")).Remove();
                return true;
            });

            // "1": all were marked so already; "2": marked; "3": none of the goods found.
            Route("commodity/privateSelection/markGoodsToFeatured", c =>
            {
                var ids = c.Json("sysGoodsIds").Select(i => (long)i).ToList();
                string flag = c.Need("isFeatured");
                var found = _goods.Where(g => ids.Contains((long)g["id"])).ToList();
                if (found.Count == 0) return "3";
                if (found.All(g => (string)g["is_featured"] == flag)) return "1";
                found.ForEach(g => g["is_featured"] = flag);
                return "2";
            });
        }

        private JObject Goods(long id)
        {
            return Find(_goods, id, "goods " + id);
        }

        private JObject Sku(long id)
        {
            return Find(_goods.SelectMany(g => g["itemmodels"]).Cast<JObject>(), id, "sku " + id);
        }

        private JObject NewImage(string url)
        {
            return new JObject { ["id"] = NextId(), ["img"] = url };
        }

        private static IEnumerable<JToken> Items(JToken list)
        {
            return list as JArray ?? new JArray();
        }

        private static JObject MergeSku(JObject sku, JObject from)
        {
            foreach (string field in SkuFields.Where(f => from[f] != null)) sku[field] = from[field];
            return sku;
        }

        private static JObject Pick(JObject record, params string[] fields)
        {
            return new JObject(fields.Select(f => new JProperty(f, record[f])));
        }

        /// <summary>
        /// The goods as the detail routes answer it: main image urls, SKUs with their tier indexes, and the
        /// tier variation built from the SKU specs.
        /// </summary>
        private static JObject Detail(JObject goods)
        {
            var detail = (JObject)goods.DeepClone();
            var skus = detail["itemmodels"].Cast<JObject>().ToList();
            var variation = skus.Select(s => (string)s["sku_spec1"]).Where(v => !string.IsNullOrEmpty(v)).Distinct().ToList();
            var size = skus.Select(s => (string)s["sku_spec2"]).Where(v => !string.IsNullOrEmpty(v)).Distinct().ToList();
            foreach (JObject sku in skus)
            {
                sku["skuId"] = sku["id"];
                sku["selection_id"] = goods["id"];
                sku["sku"] = sku["sku_sn"];
                sku["price"] = sku["sku_price"];
                sku["stock"] = sku["sku_stock"];
                sku["tier_index"] = new JArray(new[] { variation.IndexOf((string)sku["sku_spec1"]), size.IndexOf((string)sku["sku_spec2"]) }.Where(i => i >= 0));
            }
            var specImages = new JArray(variation.Select(v => skus.First(s => (string)s["sku_spec1"] == v)["sku_image"]));
            detail["images"] = new JArray(detail["images1"].Select(i => i["img"]));
            detail["spec_image"] = specImages;
            detail["tier_variation"] = new JObject
            {
                ["spec1"] = goods["spec1"],
                ["spec2"] = goods["spec2"],
                ["Variation"] = new JArray(variation),
                ["Size"] = new JArray(size),
                ["images"] = specImages,
            };
            return detail;
        }
    }
}
