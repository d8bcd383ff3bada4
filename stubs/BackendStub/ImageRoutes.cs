// Stand-in for the commodity service's goods images (main, description, size and SKU images) and the
// platform image records, kept in memory.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackendStub
{
    public partial class StubServer
    {
        private readonly List<JObject> _platformImages = new List<JObject>();

        private void AddImageRoutes()
        {
            // type 0: a size image, new from imageUrl or the existing sizeImageId; 1: a main image put first;
            // 2: a main image added last.
            Route("commodity/privateSelection/addImage", c =>
            {
                JObject goods = Goods(c.Id("sysGoodsId"));
                int type = c.Int("type", 1);
                if (type != 0 || string.IsNullOrEmpty(c.P("sizeImageId")))
                {
                    return AddImage(goods, type == 0 ? "sizeImages" : "images1", c.Need("imageUrl"), type == 1);
                }
                JObject existing = Find(_goods.SelectMany(g => g["sizeImages"]).Cast<JObject>(), c.Id("sizeImageId"), "size image " + c.P("sizeImageId"));
                if (!goods["sizeImages"].Any(i => (long)i["id"] == (long)existing["id"])) ((JArray)goods["sizeImages"]).Add(existing.DeepClone());
                return goods["size_image_id"] = existing["id"];
            });
            Route("commodity/privateSelection/addSizeImageByUrl", c => AddImage(Goods(c.Id("sysGoodsId")), "sizeImages", c.Need("imageUrl")));
            Route("commodity/privateSelection/addDescImage", c => AddImage(Goods(c.Id("sysGoodsId")), "descImages", c.Need("imageUrl")));
            Route("commodity/privateSelection/addGoodsMainImage", c => AddImage(Goods(c.Id("sysGoodsId")), "images1", c.Need("imageUrl")));
            Route("commodity/privateSelection/deleteImage", c =>
            {
                Image(Goods(c.Id("sysGoodsId")), c.Int("type", 1) == 0 ? "sizeImages" : "images1", c.Id("imageId")).Remove();
                return true;
            });
            Route("commodity/privateSelection/deleteDescImage", c =>
            {
                Image(Goods(c.Id("sysGoodsId")), "descImages", c.Id("imageId")).Remove();
                return true;
            });
            Route("commodity/privateSelection/updateGoodsImage", c => UpdateImage(c, "images1"));
            Route("commodity/privateSelection/updateGoodsDescImage", c => UpdateImage(c, "descImages"));
            Route("commodity/privateSelection/updateGoodsSkuImage", c => ReplaceSkuImage(Goods(c.Id("sysGoodsId")), c.Need("imageUrl"), c.Need("newImageUrl")));
            // The main and description lists become the ones sent: id "0" is a new image, another id keeps
            // that image with the url sent. skuImages maps old SKU image urls to new ones.
            Route("commodity/privateSelection/updateGoodsAllImage", c =>
            {
                JObject goods = Goods(c.Id("sysGoodsId"));
                foreach (var list in new Dictionary<string, string> { ["images"] = "images1", ["descImages"] = "descImages" })
                {
                    JToken sent = c.Json(list.Key);
                    if (sent.Type != JTokenType.Array) continue;
                    goods[list.Value] = new JArray(sent.Select(i => (string)i["id"] == "0" ? NewImage((string)i["imageUrl"])
                        : new JObject { ["id"] = Image(goods, list.Value, (long)i["id"])["id"], ["img"] = i["imageUrl"] }));
                }
                foreach (JToken map in Items(c.Json("skuImages")))
                {
                    ReplaceSkuImage(goods, (string)map["oldImageUrl"], (string)map["imageUrl"]);
                }
                return true;
            });

            Route("commodity/listingImage/save", c => Save(_platformImages, new JObject
            {
                ["source_platform_type"] = c.Int("platformId", 0),
                ["goods_id"] = c.Need("goodsId"),
                ["image_id"] = c.P("imageId"),
                ["image_url"] = c.Need("imageUrl"),
            })["id"]);
            Route("commodity/listingImage/get", c => Find(_platformImages, r => (string)r["goods_id"] == c.P("goodsId")
                && (int)r["source_platform_type"] == c.Int("platformId", 0) && (string)r["image_url"] == c.P("imageUrl"), "platform image"));
        }

        private long AddImage(JObject goods, string list, string url, bool first = false)
        {
            JObject image = NewImage(url);
            ((JArray)goods[list]).Insert(first ? 0 : goods[list].Count(), image);
            if (list == "sizeImages") goods["size_image_id"] = image["id"];
            return (long)image["id"];
        }

        private static JObject Image(JObject goods, string list, long id)
        {
            return Find(goods[list].Cast<JObject>(), id, "image " + id);
        }

        /// <summary>
        /// type 1 replaces the url of imageId; otherwise imageId and toImageId swap places.
        /// </summary>
        private object UpdateImage(Call call, string list)
        {
            JObject goods = Goods(call.Id("sysGoodsId"));
            JObject image = Image(goods, list, call.Id("imageId"));
            if (call.P("type") == "1")
            {
                image["img"] = call.Need("imageUrl");
                return true;
            }
            JObject other = Image(goods, list, call.Id("toImageId"));
            var moved = (JObject)image.DeepClone();
            image.Replace(other.DeepClone());
            other.Replace(moved);
            return true;
        }

        private static int ReplaceSkuImage(JObject goods, string from, string to)
        {
            var skus = goods["itemmodels"].Where(s => (string)s["sku_image"] == from).ToList();
            skus.ForEach(s => s["sku_image"] = to);
            return skus.Count;
        }
    }
}
