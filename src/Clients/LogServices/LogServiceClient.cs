/*
 * Builds log-push POST requests to the log endpoint and sends them through
 * GatewayServiceClient.LogPushGateway, which adds the signature headers. LogPush sends
 * caller-formatted data as is. LogPushV2 first adds standard fields to a dictionary and sends it
 * as JSON. Both turn any failure into a LogPushResp with Code -1 instead of throwing, so callers
 * must check Code rather than catch.
 */
using Infrastructure.Clients.GatewayServices;
using Infrastructure.Models.Common;
using Infrastructure.Models.Responses.LogServices;
using Infrastructure.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Infrastructure.Clients.LogServices
{
    public class LogServiceClient
    {
        GatewayServiceClient _client;

        public LogServiceClient()
        {
            _client = new GatewayServiceClient();
        }

        /// <summary>
        /// 日志推送
        /// </summary>
        /// <param name="data">日志数据</param>
        /// <param name="source">来源</param>
        /// <returns></returns>
        public LogPushResp LogPush(string data, string source)
        {
            // data and source go as plain request parameters; the signature headers are added
            // later by the gateway client.
            var request = new RestRequest($"/log/api/v1/log/push", Method.POST);
            request.AddParameter("data", data);
            request.AddParameter("source", source);
            try
            {

                var response = _client.LogPushGateway(request);
                // A non-success HTTP status is rethrown as an exception so it falls into the same
                // catch as network and parse errors. Its message is StatusDescription, or empty
                // when that is null.
                if (!response.IsSuccessful)
                {
                    throw new Exception(response.StatusDescription??"");
                }

                return JsonUtil.JsonToObject<LogPushResp>(response.Content);
            }
            catch (Exception ex)
            {

                return new LogPushResp()
                {
                    Code = -1,
                    Msg = ex.Message
                };
            }
        }

       
        /// <summary>
        /// 日志推送
        /// </summary>
        /// <param name="datas">日志数据</param>
        /// <param name="source">来源</param>
        /// <returns></returns>
        public LogPushResp LogPushV2(string source,string type,string message,Dictionary<string,object> datas)
        {
            // The caller's dictionary is changed in place: these five keys overwrite any values
            // already there. They run before the try, so a null datas throws to the caller instead
            // of becoming a -1 response.
            datas["type"] = type;
            datas["message"] = message;
            datas["version"] =Global.Version;
            datas["muid"] = Global.Muid;
            // Global.Version and Global.Muid are static, so every push from the process carries
            // the same version and muid.
            datas["time"] = TimeUtil.GetCurrentTimestamp();
            var request = new RestRequest($"/log/api/v1/log/push", Method.POST);
            request.AddParameter("data", JsonConvert.SerializeObject(datas));
            request.AddParameter("source", source);
            try
            {

                var response = _client.LogPushGateway(request);
                if (!response.IsSuccessful)
                {
                    throw new Exception(response.StatusDescription ?? "");
                }

                return JsonUtil.JsonToObject<LogPushResp>(response.Content);
            }
            catch (Exception ex)
            {

                return new LogPushResp()
                {
                    Code = -1,
                    Msg = ex.Message
                };
            }
        }
    }
}
