/*
 * Sends requests to the gateway through one RestClient, which is bound to
 * GatewayServiceModel.GatewayEndPoint when the client is constructed. LogPushGateway adds a
 * timestamped MD5 signature plus timestamp and client-id headers. RequestGateWay instead adds one
 * header holding an encrypted JSON sign object built by CreateSignInfo. Both read ClientId and
 * Secret from the static model, so those must be set before either is called.
 */
using Infrastructure.Models.Clients;
using Infrastructure.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Text;

namespace Infrastructure.Clients.GatewayServices
{
    public class GatewayServiceClient
    {
        IRestClient _client;

        public GatewayServiceClient()
        {
            _client = new RestClient(GatewayServiceModel.GatewayEndPoint);
        }


        /// <summary>
        /// 网关日志推送
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IRestResponse LogPushGateway(RestRequest request)
        {
            long time = TimeUtil.GetCurrentTimestamp();
            // The signature is the Md5(32) result of Secret, timestamp and Secret joined together,
            // lowercased, then Base64-encoded as UTF-8 text. The same time value goes in
            // G-Timestamp so the receiver can rebuild it.
            string sign = $"{GatewayServiceModel.Secret}{time}{GatewayServiceModel.Secret}".Md5(32).ToLower();
            sign = Convert.ToBase64String(Encoding.UTF8.GetBytes(sign));
            request.AddHeader("G-Sign", sign);
            request.AddHeader("G-Timestamp", time.ToString());
            request.AddHeader("G-Client-id", GatewayServiceModel.ClientId);
            return _client.Execute(request);           
        }


        public IRestResponse RequestGateWay(RestRequest request)
        {
            var signInfo = CreateSignInfo();
            request.AddHeader("G-Sign-V1", SafeUtil.AesEncrypt(JsonConvert.SerializeObject(signInfo),""));      
            return _client.Execute(request);
        }

        private Dictionary<string,object> CreateSignInfo()
        {
            // A fresh six-digit salt on each call wraps the joined time, muid, ClientId and Secret
            // on both ends before hashing.
            string salt = CommonUtil.GetRandNum(100000, 999999).ToString();
            long time = TimeUtil.GetCurrentTimestamp();
            string muid = GatewayServiceModel.Muid;
            string sign = $"{salt}{time}{muid}{GatewayServiceModel.ClientId}{GatewayServiceModel.Secret}{salt}".Md5(32).ToLower();
            var obj = new Dictionary<string, object>();
            // The token is hashed twice. Salt, time, clientId and appUid go out beside it in the
            // returned dictionary so the receiver can recompute it.
            sign = sign.Md5(32).ToLower();
            obj["time"] = time;
            obj["token"] = sign;
            obj["salt"] = salt;
            obj["clientId"] = GatewayServiceModel.ClientId;
            obj["appUid"] = muid;
            return obj;
        }
    }
}
