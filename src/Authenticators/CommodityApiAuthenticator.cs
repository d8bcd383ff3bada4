/*
 * Adds a SIGN header to each request, built the same way as the category-service signer. A fresh
 * dictionary of time, token, salt, client ID, uid and uuid is serialized to JSON and
 * AES-encrypted. Global.Uuid is both hashed into the token and sent as its own field.
 */
using System;
using System.Collections.Generic;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Common;
using Infrastructure.Utils;
using RestSharp;
using RestSharp.Authenticators;

namespace Infrastructure.Authenticators
{
    public class CommodityApiAuthenticator : IAuthenticator
    {
        public void Authenticate(IRestClient client, IRestRequest request)
        {
            Dictionary<string, string> param = CreateSignInfo();
            request.AddHeader("SIGN",SafeUtil.AesEncrypt(JsonUtil.ObjectToJson(param), ""));
        }

        /// <summary>
        /// 生成SIGN.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string,string> CreateSignInfo()
        {
            string timestamp = TimeUtil.ConvertDateTime(DateTime.Now);
            string salt = CommonUtil.GetRandNum(100000, 999999).ToString();
            string token = "";
            string muid = Global.Muid.ToString();
            string uuid = Global.Uuid.ToString();
            string clientId = SafeUtil.AesDecrypt(CommodityModel.CommodityClientId, "");
            string clientSecret = SafeUtil.AesDecrypt(CommodityModel.CommodityClientSecret, "");
            Dictionary<string,string> param = new Dictionary<string, string>();
            // The hash input is salt, timestamp, Muid, Uuid and then the decrypted secret, closed
            // again by the same salt. Reordering or dropping any part changes the token.
            token = SafeUtil.Md5(salt + timestamp + muid + uuid + clientSecret + salt, 32);
            param["time"] = timestamp;
            param["token"] = token;
            param["salt"] = salt;
            param["clientId"] = clientId;
            param["uid"] = muid;
            param["uuid"] = uuid;
            return param;
        }
    }
}
