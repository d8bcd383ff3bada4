// Stand-in for the CMS (the seeded notices), the gateway that takes logs, and the picture service. The picture
// service does no matting, which is beyond a stand-in: it checks that the file is a PNG and answers it back
// unchanged as the result image.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infrastructure.Utils;
using Newtonsoft.Json.Linq;

namespace BackendStub
{
    public partial class StubServer
    {
        private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        private readonly List<JObject> _logs = new List<JObject>();

        /// <summary>
        /// The log entries that the gateway kept, oldest first.
        /// </summary>
        public List<JObject> Logs()
        {
            lock (_logs)
            {
                return _logs.ToList();
            }
        }

        private void AddServiceRoutes()
        {
            Route("cms/list", c => Page(_seed["notices"].Cast<JObject>().Where(n => c.Rest.Count == 2
                && (string)n["main_system_code"] == c.Rest[0] && (string)n["category_system_code"] == c.Rest[1]), c.Int("page", 1), c.Int("pageNum", 10)));
            Route("cms/detail", c => Find(_seed["notices"].Cast<JObject>(), long.Parse(c.Rest.Single()), "notice " + c.Rest.Single()));

            _signChecks["gateway"] = CheckGatewaySign;
            Route("gateway/log/api/v1/log/push", c =>
            {
                lock (_logs)
                {
                    _logs.Add(new JObject { ["data"] = c.Need("data"), ["source"] = c.P("source"), ["received_at"] = Now() });
                    return _logs.Count;
                }
            });

            Route("picture/image/drawbotMatting", c =>
            {
                const string head = "data:image/png;base64,";
                string file = c.Need("file");
                byte[] png = file.StartsWith(head) ? Convert.FromBase64String(file.Substring(head.Length)) : new byte[0];
                if (!png.Take(PngSignature.Length).SequenceEqual(PngSignature)) throw new StubError(400, "file is not a PNG");
                return new JObject { ["size"] = c.P("size"), ["image"] = file };
            });
        }

        /// <summary>
        /// G-Sign = Base64(lowercase Md5(secret + G-Timestamp + secret)) for G-Client-id; or G-Sign-V1 = AES JSON
        /// {time, token, salt, clientId, appUid} with token = Md5(Md5(salt + time + appUid + clientId + secret + salt)).
        /// </summary>
        private void CheckGatewaySign(Call call)
        {
            var headers = call.Request.Headers;
            if (headers["G-Sign-V1"] != null)
            {
                JObject sign = ReadSign(headers["G-Sign-V1"], "G-Sign-V1");
                string salt = (string)sign["salt"], clientId = (string)sign["clientId"];
                string token = (salt + sign["time"] + sign["appUid"] + clientId + Secret(clientId) + salt).Md5(32).ToLower().Md5(32).ToLower();
                if (token != (string)sign["token"]) throw new StubError(401, "G-Sign-V1 token does not match");
                return;
            }
            string secret = Secret(headers["G-Client-id"]);
            string expected = Convert.ToBase64String(Encoding.UTF8.GetBytes((secret + headers["G-Timestamp"] + secret).Md5(32).ToLower()));
            if (headers["G-Sign"] != expected) throw new StubError(401, "G-Sign missing or wrong");
        }
    }
}
