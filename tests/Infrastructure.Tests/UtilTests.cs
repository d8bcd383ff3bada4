/*
 * Covers the configuration checks, error parsing, the JSON helpers and request signing. The
 * category test clears the client's cached singleton through reflection. It puts each setting back
 * after clearing it, so only one value is missing at a time and later tests see the original
 * state. The signing theory decrypts the SIGN header and recomputes its token from the settings.
 */
using System;
using System.Linq;
using System.Reflection;
using Infrastructure.Authenticators;
using Infrastructure.Clients.Categorys;
using Infrastructure.Clients.Commoditys;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Common;
using Infrastructure.Utils;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using Xunit;

namespace Infrastructure.Tests
{
    public class UtilTests
    {
        public UtilTests()
        {
            Settings.Apply();
        }

        [Fact]
        public void CategoryClientRefusesUntilConfigured()
        {
            // _singleInstance is read and then nulled, so GetInstance must build a new client and
            // pass through the configuration check. The finally block restores the cached value.
            var instance = typeof(CategoryServiceClient).GetProperty("_singleInstance", BindingFlags.NonPublic | BindingFlags.Static);
            var cached = instance.GetValue(null);
            instance.SetValue(null, null);
            var endPoint = CategoryServiceModel.CategoryEndPoint;
            var id = CategoryServiceModel.CategoryServiceClientId;
            var secret = CategoryServiceModel.CategoryServiceClientSecret;
            var muid = Global.Muid;
            // Each action blanks one of the four values the client needs. An empty string, a null
            // and a zero all make construction throw the same message.
            var unset = new Action[]
            {
                () => CategoryServiceModel.CategoryEndPoint = "",
                () => CategoryServiceModel.CategoryServiceClientId = null,
                () => CategoryServiceModel.CategoryServiceClientSecret = "",
                () => Global.Muid = 0,
            };
            try
            {
                foreach (var clear in unset)
                {
                    clear();
                    Assert.Equal("实例化之前请先配置服务信息", Assert.Throws<Exception>(() => new CategoryServiceClient()).Message);
                    Assert.Equal("实例化之前请先配置服务信息", Assert.Throws<Exception>(() => CategoryServiceClient.GetInstance()).Message);
                    CategoryServiceModel.CategoryEndPoint = endPoint;
                    CategoryServiceModel.CategoryServiceClientId = id;
                    CategoryServiceModel.CategoryServiceClientSecret = secret;
                    Global.Muid = muid;
                }
                // Once every value is restored, construction succeeds again.
                Assert.NotNull(new CategoryServiceClient());
            }
            finally
            {
                instance.SetValue(null, cached);
            }
        }

        [Fact]
        public void ParseErrMsgReadsEachErrorShape()
        {
            var nl = Environment.NewLine;
            // Codes in an errors array are joined with newlines and the message is dropped. An
            // err_message is followed by the message, and with neither present only the message is
            // returned.
            Assert.Equal("E1" + nl + "E2", CommodityClient.ParseErrMsg(JObject.Parse("{'errors':[{'code':'E1'},{'code':'E2'}],'message':'m'}")));
            Assert.Equal("bad" + nl + "m", CommodityClient.ParseErrMsg(JObject.Parse("{'err_message':'bad','message':'m'}")));
            Assert.Equal("m", CommodityClient.ParseErrMsg(JObject.Parse("{'message':'m'}")));
        }

        [Fact]
        public void JsonUtilRefusesEmptyTextAndLeavesNullsOut()
        {
            Assert.Equal("JSON不能为空", Assert.Throws<Exception>(() => JsonUtil.JsonToObject<JObject>(null)).Message);
            Assert.Equal("JSON不能为空", Assert.Throws<Exception>(() => JsonUtil.JsonToObject<JObject>("")).Message);
            // ObjectToJson leaves out properties whose value is null, so only a remains.
            var json = new { a = 1, b = (string)null }.ObjectToJson();
            Assert.Equal(new[] { "a" }, JObject.Parse(json).Properties().Select(p => p.Name));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AuthenticatorsSignWithAFreshSaltedToken(bool commodity)
        {
            IAuthenticator authenticator = commodity ? (IAuthenticator)new CommodityApiAuthenticator() : new CategoryServiceApiAuthenticator();
            JObject Sign()
            {
                var request = new RestRequest("x");
                authenticator.Authenticate(null, request);
                var header = request.Parameters.Single(p => p.Name == "SIGN" && p.Type == ParameterType.HttpHeader);
                return JObject.Parse(SafeUtil.AesDecrypt((string)header.Value, ""));
            }
            var sign = Sign();
            // Only the commodity signature carries uuid. For the category signer the uuid is
            // absent, and the token uses an empty string in its place.
            var uuid = commodity ? Global.Uuid.ToString() : "";
            var secret = commodity ? Settings.CommoditySecret : Settings.CategorySecret;
            Assert.Equal(commodity ? Settings.CommodityId : Settings.CategoryId, (string)sign["clientId"]);
            Assert.Equal(Global.Muid.ToString(), (string)sign["uid"]);
            Assert.Equal(commodity ? uuid : null, (string)sign["uuid"]);
            Assert.InRange(long.Parse((string)sign["time"]), TimeUtil.GetCurrentTimestamp() - 5, TimeUtil.GetCurrentTimestamp());
            var salt = (string)sign["salt"];
            // The token is the 32-character MD5 of salt, time, muid, uuid, secret and salt again,
            // joined in that order. For the category case with muid 1001, that is salt + time +
            // "1001" + "" + "category-secret" + salt.
            Assert.Equal((salt + sign["time"] + Global.Muid + uuid + secret + salt).Md5(32), (string)sign["token"]);
            // A second signing must produce a different salt.
            Assert.NotEqual(salt, (string)Sign()["salt"]);
        }
    }
}
