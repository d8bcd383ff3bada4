/*
 * Runs the CMS, log, gateway and picture clients against the shared local server and checks both
 * their results and what the server kept. Kept searches the server's received logs for the latest
 * entry whose data text contains a marker, so each push uses its own marker. Tests that break the
 * gateway secret restore it in finally, because every client reads that static value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Infrastructure.Clients.CMS;
using Infrastructure.Clients.GatewayServices;
using Infrastructure.Clients.LogServices;
using Infrastructure.Clients.Pictures;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Common;
using Infrastructure.Utils;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xunit;

namespace Infrastructure.Tests
{
    public class ServiceTests
    {
        public ServiceTests()
        {
            Settings.Apply();
        }

        private static JObject Kept(string marker)
        {
            // LastOrDefault gives null when no entry matched, which the tests use to assert that a
            // push was refused.
            return Settings.Server.Logs().LastOrDefault(l => ((string)l["data"]).Contains(marker));
        }

        [Fact]
        public void CmsNotices()
        {
            var client = new CMSServiceClient("notice");
            var page = client.GetNoticeContentList(1, 2);
            Assert.Equal(200, page.Code);
            // Page 1 with size 2 returns the first two of three notices, and page 2 then holds the
            // single remaining one.
            Assert.Equal(new[] { "Service upgrade", "New sites" }, page.Data["data"].Select(n => (string)n["title"]));
            Assert.Equal(3, (int)page.Data["total"]);
            Assert.Equal(new[] { "Holiday hours" }, client.GetNoticeContentList(2, 2).Data["data"].Select(n => (string)n["title"]));
            Assert.Equal(new[] { "Getting started" }, new CMSServiceClient("guide").GetNoticeContentList().Data["data"].Select(n => (string)n["title"]));
            Assert.Equal("New sites", (string)client.GetNoticeContentDetail(2).Data["title"]);
            // An unknown id comes back as code 201, not 200.
            Assert.Equal(201, client.GetNoticeContentDetail(99).Code);
        }

        [Fact]
        public void CloudLogs()
        {
            var client = new LogServiceClient();
            Assert.Equal(200, client.LogPush("{\"step\":\"push-1\"}", "tests").Code);
            Assert.Equal("tests", (string)Kept("push-1")["source"]);

            Assert.Equal(200, client.LogPushV2("tests", "error", "push-2", new Dictionary<string, object> { ["order"] = 9 }).Code);
            var data = JObject.Parse((string)Kept("push-2")["data"]);
            // LogPushV2 builds a JSON text with type, version, muid and time, and it merges the
            // extra dictionary entries, here order 9, into that same object.
            Assert.Equal(("error", Global.Version, Global.Muid, 9), ((string)data["type"], (string)data["version"], (int)data["muid"], (int)data["order"]));
            Assert.InRange((long)data["time"], TimeUtil.GetCurrentTimestamp() - 5, TimeUtil.GetCurrentTimestamp());

            Assert.True(CloudLogUtil.UploadLog(new { step = "push-3" }));
            Assert.True(CloudLogUtil.UploadLogV2("info", "push-4", new Dictionary<string, object>()));
            // These entries can arrive after the calls return, so the test polls every 50 ms for
            // up to ten seconds before asserting.
            var watch = Stopwatch.StartNew();
            while ((Kept("push-3") == null || Kept("push-4") == null) && watch.ElapsedMilliseconds < 10000) Thread.Sleep(50);
            Assert.NotNull(Kept("push-3"));
            Assert.NotNull(Kept("push-4"));

            GatewayServiceModel.Secret = "wrong";
            try
            {
                // With a wrong secret the client reports code -1, and the check after finally
                // shows that the server kept nothing for push-5.
                Assert.Equal(-1, client.LogPush("{\"step\":\"push-5\"}", "tests").Code);
            }
            finally
            {
                GatewayServiceModel.Secret = Settings.GatewaySecret;
            }
            Assert.Null(Kept("push-5"));
        }

        [Fact]
        public void GatewayRequestSignedV1()
        {
            IRestResponse Push(string step)
            {
                var request = new RestRequest("/log/api/v1/log/push", Method.POST);
                request.AddParameter("data", "{\"step\":\"" + step + "\"}");
                request.AddParameter("source", "tests");
                return new GatewayServiceClient().RequestGateWay(request);
            }
            Assert.True(Push("v1-1").IsSuccessful);
            Assert.NotNull(Kept("v1-1"));
            GatewayServiceModel.Secret = "wrong";
            try
            {
                // RequestGateWay returns the raw response, so the refused signature shows up as
                // HTTP status 401.
                Assert.Equal(401, (int)Push("v1-2").StatusCode);
            }
            finally
            {
                GatewayServiceModel.Secret = Settings.GatewaySecret;
            }
        }

        [Fact]
        public void PictureMatting()
        {
            const string png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";
            // DrawbotMatting is expected to return the same base64 input wrapped as a PNG data
            // URL. Text that is not an image yields code 201.
            var resp = new PictureClient().DrawbotMatting(png, "800x800");
            Assert.Equal(200, resp.Code);
            Assert.Equal("data:image/png;base64," + png, (string)resp.Data["image"]);
            Assert.Equal(201, new PictureClient().DrawbotMatting(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("plain text"))).Code);
        }
    }
}
