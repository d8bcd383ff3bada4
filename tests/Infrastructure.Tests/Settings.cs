/*
 * Starts one local HTTP server for the whole test run and points every client's static
 * configuration at it. The static constructor runs once, on the first call to Apply from any test
 * class, so the settings are in place before any client is built. Parallel test runs are turned
 * off because tests change these shared statics and then restore them.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using BackendStub;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Common;
using Infrastructure.Models.Responses.CMSServices;
using Infrastructure.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infrastructure.Tests
{
    /// <summary>
    /// The one place that starts the shared stand-in server and points every setting at it, before any
    /// client is made.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Each id/secret pair is registered with the server below and also handed to the clients,
        /// so the signatures the clients build can be checked against the same secrets.
        /// </summary>
        public const string CategoryId = "category-client", CategorySecret = "category-secret";
        public const string CommodityId = "commodity-client", CommoditySecret = "commodity-secret";
        public const string GatewayId = "gateway-client", GatewaySecret = "gateway-secret";

        public static readonly string Prefix;
        public static readonly StubServer Server;

        static Settings()
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so
            // the server can take that port for its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            Server = new StubServer(Prefix, new Dictionary<string, string>
            {
                [CategoryId] = CategorySecret,
                [CommodityId] = CommoditySecret,
                [GatewayId] = GatewaySecret,
            });
            Server.Start();

            Global.Muid = 1001;
            Global.Uuid = 2002;
            CategoryServiceModel.CategoryEndPoint = Prefix + "category";
            // The category and commodity ids and secrets are stored encrypted through
            // SafeUtil.AesEncrypt, while the gateway id and secret are stored as plain text.
            CategoryServiceModel.CategoryServiceClientId = SafeUtil.AesEncrypt(CategoryId, "");
            CategoryServiceModel.CategoryServiceClientSecret = SafeUtil.AesEncrypt(CategorySecret, "");
            CommodityModel.CommodityEndPoint = Prefix + "commodity";
            CommodityModel.CommodityClientId = SafeUtil.AesEncrypt(CommodityId, "");
            CommodityModel.CommodityClientSecret = SafeUtil.AesEncrypt(CommoditySecret, "");
            CMSServiceModel.CMSServiceEndPoint = Prefix + "cms";
            CMSServiceModel.MainSystemCode = "seller";
            GatewayServiceModel.GatewayEndPoint = Prefix + "gateway";
            GatewayServiceModel.ClientId = GatewayId;
            GatewayServiceModel.Secret = GatewaySecret;
            GatewayServiceModel.Muid = "1001";
            PictureModel.PictureEndPoint = Prefix + "picture";
            AliyunOSSModel.AliyunEndpoint = Prefix + "oss";
            AliyunOSSModel.AliyunBucketName = "bucket";
            // Objects are expected at this bucket endpoint plus their key, and the OSS tests build
            // their expected URLs the same way.
            AliyunOSSModel.AliyunBucketEndpoint = Prefix + "oss/bucket/";
            AliyunOSSModel.AliyunOSSPicPath = "pics";
            AliyunOSSModel.AliyunAccessKeyId = "key-id";
            AliyunOSSModel.AliyunAccessKeySecret = "key-secret";
        }

        /// <summary>
        /// Called first by each test class: touching the class runs the static constructor above once.
        /// </summary>
        public static void Apply()
        {
        }
    }
}
