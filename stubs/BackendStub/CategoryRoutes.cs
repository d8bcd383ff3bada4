// Stand-in for the category service: seeded categories, category blacklist, banned words, category
// relations and order uploads, kept in memory.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackendStub
{
    public partial class StubServer
    {
        private readonly List<JObject> _blacklist = new List<JObject>();
        private readonly List<JObject> _bannedWords = new List<JObject>();
        private readonly List<JObject> _relations = new List<JObject>();
        private readonly Dictionary<string, JArray> _orders = new Dictionary<string, JArray>();

        private void AddCategoryRoutes()
        {
            Route("category/category/categoryByCategoryId", c =>
            {
                JObject category = Category(c.Id("categoryId"));
                if (c.P("isParent") != "1") return category;
                var chain = new JArray();
                foreach (long id in Ancestors(category)) chain.Add(Category(id));
                return chain;
            });
            Route("category/category/attributesByCategoryId", c => Category(c.Id("categoryId"))["attributes"]);

            Route("category/categoryBlacklist/save", c => Save(_blacklist, new JObject
            {
                ["category_id"] = c.Id("categoryId"),
                ["country"] = c.P("country") ?? "",
                ["category_p_tree"] = c.P("categoryPTree") ?? "",
            })["id"]);
            Route("category/categoryBlacklist/list", c =>
            {
                string tree = c.P("parentCategoryTree");
                return Page(_blacklist.Where(r => Is(r, "category_id", c.P("categoryId")) && Is(r, "country", c.P("country"))
                    && (tree == null || (string)r["category_p_tree"] == tree || ((string)r["category_p_tree"]).StartsWith(tree + "-"))), c);
            });
            Route("category/categoryBlacklist/delete", c => Delete(_blacklist, c.Id("id"), "blacklist entry"));
            // Listed when the category or one of its seeded ancestors is on the list for that country.
            Route("category/categoryBlacklist/check", c =>
            {
                long id = c.Id("categoryId");
                var family = _seed["categories"].Any(s => (long)s["id"] == id) ? Ancestors(Category(id)) : new List<long> { id };
                return _blacklist.Any(r => (string)r["country"] == (c.P("country") ?? "") && family.Contains((long)r["category_id"]));
            });

            Route("category/bannedWord/save", c => Save(_bannedWords, new JObject
            {
                ["word"] = c.Need("word"),
                ["country"] = c.P("country") ?? "",
                ["type"] = c.P("type") ?? "",
            })["id"]);
            Route("category/bannedWord/list", c => Page(BannedWords(c).Where(r => ((string)r["word"]).Contains(c.P("word") ?? "")), c));
            Route("category/bannedWord/allByParams", c => BannedWords(c).ToList());
            Route("category/bannedWord/delete", c => Delete(_bannedWords, c.Id("id"), "banned word"));

            Route("category/categoryRelation/save", c =>
            {
                var relation = new JObject
                {
                    ["relation_category_id"] = c.Id("relationCategoryId"),
                    ["country"] = c.P("country") ?? "",
                    ["platform_id"] = c.Id("platformId"),
                    ["platform_category_id"] = c.Id("platformCategoryId"),
                    ["category_attributes"] = c.Json("categoryAttributes"),
                };
                _relations.RemoveAll(r => SameRelation(r, c, (string)relation["country"]));
                return Save(_relations, relation)["id"];
            });
            Route("category/categoryRelation/get", c =>
                _relations.FirstOrDefault(r => SameRelation(r, c, c.P("country") ?? ""))
                ?? Find(_relations, r => c.P("isUseCommon") == "1" && SameRelation(r, c, ""), "category relation"));

            var orderFields = new Dictionary<string, string>
            {
                ["saveLogisticsInfo"] = "logisticsInfos",
                ["saveFaceSheetInfo"] = "faceSheetInfos",
                ["saveOrder"] = "orderData",
                ["saveAfterOrder"] = "afterOrderData",
            };
            foreach (var order in orderFields)
            {
                // The items are kept under the mall; the answer is how many that mall has of this kind.
                Route("category/order/" + order.Key, c =>
                {
                    JToken items = c.Json(order.Value);
                    string key = order.Key + "/" + c.Need("sysMallId");
                    if (!_orders.ContainsKey(key)) _orders[key] = new JArray();
                    foreach (JToken item in items is JArray list ? list : new JArray(items)) _orders[key].Add(item);
                    return _orders[key].Count;
                });
            }
        }

        private JObject Category(long id)
        {
            return Find(_seed["categories"].Cast<JObject>(), id, "category " + id);
        }

        /// <summary>
        /// The ids from the root down to the category.
        /// </summary>
        private List<long> Ancestors(JObject category)
        {
            var ids = new List<long>();
            for (JObject node = category; node != null; node = (long)node["parent_id"] == 0 ? null : Category((long)node["parent_id"]))
            {
                ids.Insert(0, (long)node["id"]);
            }
            return ids;
        }

        private IEnumerable<JObject> BannedWords(Call call)
        {
            return _bannedWords.Where(r => Is(r, "country", call.P("country")) && Is(r, "type", call.P("type")));
        }

        private static bool SameRelation(JObject relation, Call call, string country)
        {
            return (long)relation["relation_category_id"] == call.Id("relationCategoryId") && (string)relation["country"] == country
                && (long)relation["platform_id"] == call.Id("platformId");
        }
    }
}
