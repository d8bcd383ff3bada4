/*
 * Signs each RestSharp request sent through a client that uses this authenticator by adding a SIGN
 * header. For each request it builds a fresh dictionary of time, token, salt, client ID and uid,
 * serializes it to JSON and AES-encrypts it. A new salt and timestamp therefore go into every
 * header.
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
    public class CategoryServiceApiAuthenticator : IAuthenticator
    {
        public void Authenticate(IRestClient client, IRestRequest request)
        {
            Dictionary<string, string> param = CreateSignInfo();
            request.AddHeader("SIGN", SafeUtil.AesEncrypt(JsonUtil.ObjectToJson(param), ""));
        }

        /// <summary>
        /// 生成SIGN.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CreateSignInfo()
        {
            string timestamp = TimeUtil.ConvertDateTime(DateTime.Now);
            string salt = CommonUtil.GetRandNum(100000, 999999).ToString();
            string token = "";
            string muid = Global.Muid.ToString();
            string clientId = SafeUtil.AesDecrypt(CategoryServiceModel.CategoryServiceClientId, "");
            string clientSecret = SafeUtil.AesDecrypt(CategoryServiceModel.CategoryServiceClientSecret, "");
            Dictionary<string, string> param = new Dictionary<string, string>();
            // The token is an MD5 over salt, timestamp, Muid and the decrypted client secret, with
            // the same salt at both ends. For example, salt 123456 and Muid 7 hash 123456 + time +
            // 7 + secret + 123456. The parts must be joined in exactly this order.
            token = SafeUtil.Md5(salt + timestamp + muid + clientSecret + salt, 32);
            param["time"] = timestamp;
            param["token"] = token;
            param["salt"] = salt;
            param["clientId"] = clientId;
            param["uid"] = muid;
            return param;
        }
    }
}
