// A short example of a caller's use of the Infrastructure library, run against the back-end stand-in
// (stubs/BackendStub) started with its default client ids and secrets.
// Usage: Example.exe http://127.0.0.1:5080/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Infrastructure.Clients.Aliyuns;
using Infrastructure.Clients.Categorys;
using Infrastructure.Clients.Commoditys;
using Infrastructure.Clients.LogServices;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Common;
using Infrastructure.Models.Requests.CategoryServices;
using Infrastructure.Models.Requests.Commoditys;
using Infrastructure.Utils;
using Newtonsoft.Json;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Takes the back end's base address as its only argument; with no argument, args[0] throws
        /// IndexOutOfRangeException before anything is sent.
        /// </summary>
        public static void Main(string[] args)
        {
            string address = args[0].TrimEnd('/') + "/";
            // All settings here are static and are set once, ahead of the first client below.
            Global.Muid = 1001;
            Global.Uuid = 2002;
            CategoryServiceModel.CategoryEndPoint = address + "category";
            // An empty key makes AesEncrypt fall back to Global.AesKey, so these values are Base64
            // AES text under that fallback key.
            CategoryServiceModel.CategoryServiceClientId = SafeUtil.AesEncrypt("category-client", "");
            CategoryServiceModel.CategoryServiceClientSecret = SafeUtil.AesEncrypt("category-secret", "");
            CommodityModel.CommodityEndPoint = address + "commodity";
            CommodityModel.CommodityClientId = SafeUtil.AesEncrypt("commodity-client", "");
            CommodityModel.CommodityClientSecret = SafeUtil.AesEncrypt("commodity-secret", "");
            GatewayServiceModel.GatewayEndPoint = address + "gateway";
            // The gateway id and secret are set as plain text, unlike the encrypted category and
            // commodity ones above.
            GatewayServiceModel.ClientId = "gateway-client";
            GatewayServiceModel.Secret = "gateway-secret";
            AliyunOSSModel.AliyunEndpoint = address + "oss";
            AliyunOSSModel.AliyunBucketName = "example";
            // This is the OSS endpoint plus the bucket name. That is the path under which the
            // OssClient stub PUTs each object's key.
            AliyunOSSModel.AliyunBucketEndpoint = address + "oss/example/";
            AliyunOSSModel.AliyunOSSPicPath = "pictures";

            var categories = CategoryServiceClient.GetInstance();
            var word = categories.AddBannedWord("replica", "MY", "1");
            Print("AddBannedWord", word.Code, word.Msg, word.Data);
            var words = categories.GetBannedWordList(new GetBannedWordListReq { Country = "MY" });
            // Only a null Data is guarded. The list is read from the nested "data" field, and each
            // entry is printed as its id and word.
            Print("GetBannedWordList", words.Code, words.Msg, words.Data?["data"].Select(w => w["id"] + " " + w["word"]));

            var commodity = CommodityClient.GetInstance();
            // The SKU objects use the same field names as the JSON names of
            // SaveAndUpdateSkuDatasSkuList.
            var goods = commodity.UploadCollectGoods(new Dictionary<string, object>
            {
                ["goods_id"] = 5001, ["source"] = 1, ["category_id"] = 300, ["category_name"] = "Maxi Dresses",
                ["short_title"] = "Linen dress", ["title"] = "Long linen summer dress", ["language"] = "en",
                ["description"] = "Light linen, two colours", ["spec1"] = "Color", ["spec2"] = "Size", ["stock"] = 30,
                ["price"] = 19.9, ["weight"] = 0.4, ["long"] = 30, ["width"] = 20, ["height"] = 3, ["sales"] = 0,
                ["skus"] = new[]
                {
                    new { sku_sn = "LD-W-M", sku_spec1 = "White", sku_spec2 = "M", sku_price = 19.9, sku_stock = 10 },
                    new { sku_sn = "LD-B-M", sku_spec1 = "Blue", sku_spec2 = "M", sku_price = 21.9, sku_stock = 20 },
                },
                ["images"] = new[] { "http://images.example/linen-1.png" },
                ["descImages"] = new[] { "http://images.example/linen-desc.png" },
                ["goodsExtraInfo"] = new { origin = "CN" },
            });
            Print("UploadCollectGoods", goods.Code, goods.Msg, goods.Data);
            // Unset filters keep the request defaults: page 1, 10 per page, and CategoryId and
            // IsFeatured at 0.
            var found = commodity.GetCollectGoodsV2(new GetCollectGoodsV2Req { Keyword = "linen", MaxPrice = 50 });
            Print("GetCollectGoodsV2", found.Code, found.Msg, found.Data?.Data.Select(g => g.Id + " " + g.Title + " " + g.Price + " " + g.Image));

            // The text carries this run's time, so the download below can show that the content
            // came from this run's upload.
            string file = Path.Combine(Path.GetTempPath(), "example-upload.txt");
            File.WriteAllText(file, "uploaded by the example at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            var oss = new AliyunOSSClient();
            oss.UploadFile(file, "example-upload.txt", 1);
            Console.WriteLine("UploadFile: " + oss.GetRemoteFileUrl());
            using (var web = new WebClient())
            {
                // Fetches the URL just printed to show that the stored content comes back; a
                // failed request throws WebException.
                Console.WriteLine("  served back: " + web.DownloadString(oss.GetRemoteFileUrl()));
            }

            // The commodity upload's data is passed on inside the log payload under the key
            // "goods".
            var log = new LogServiceClient().LogPushV2("example", "info", "example run", new Dictionary<string, object> { ["goods"] = goods.Data });
            Print("LogPushV2", log.Code, log.Msg, log.Data);
        }

        private static void Print(string step, int code, string msg, object data)
        {
            // Json.NET writes a null data as null, so each step prints one line whatever came
            // back.
            Console.WriteLine(step + ": Code " + code + ", Msg " + msg + ", Data " + JsonConvert.SerializeObject(data));
        }
    }
}
