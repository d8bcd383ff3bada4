// Stand-in for the back-end services that the Infrastructure clients call (category, commodity, CMS,
// gateway/log, picture) and for the OSS storage: an HttpListener on 127.0.0.1 that keeps its data in memory,
// checks the SIGN / G-Sign / G-Sign-V1 signatures and answers {"code":200,"msg":"ok","data":...}, or a 4xx
// with {"code":4xx,"message":...}. Each client's endpoint is {prefix}{service}: category, commodity, cms,
// gateway, picture, oss. Written from the clients' calls, not from any real server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Infrastructure.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackendStub
{
    public partial class StubServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _basePath;
        private readonly Dictionary<string, string> _secrets;
        private readonly Dictionary<string, Func<Call, object>> _routes = new Dictionary<string, Func<Call, object>>();
        private readonly Dictionary<string, Action<Call>> _signChecks = new Dictionary<string, Action<Call>>();
        private readonly Dictionary<string, byte[]> _objects = new Dictionary<string, byte[]>();
        private readonly JObject _seed;
        private long _lastId;

        /// <param name="prefix">for example http://127.0.0.1:5080/</param>
        /// <param name="secrets">each client id's secret</param>
        public StubServer(string prefix, IDictionary<string, string> secrets)
        {
            _listener.Prefixes.Add(prefix);
            _basePath = new Uri(prefix).AbsolutePath;
            _secrets = new Dictionary<string, string>(secrets);
            _seed = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json")));
            _signChecks["category"] = c => CheckSign(c, false);
            _signChecks["commodity"] = c => CheckSign(c, true);
            Route("oss", Storage);
            AddCategoryRoutes();
            AddGoodsRoutes();
            AddImageRoutes();
            AddListingRoutes();
            AddServiceRoutes();
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Route(string path, Func<Call, object> answer)
        {
            _routes[path] = answer;
        }

        // Requests are answered one at a time, so the routes need no locks.
        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                object body;
                try
                {
                    body = Dispatch(context.Request);
                }
                catch (Exception e)
                {
                    // A refusal keeps its status; any other failure (a number or JSON text that does not
                    // parse, say) is the caller's bad request.
                    status = (e as StubError)?.Status ?? 400;
                    body = new JObject { ["code"] = status, ["message"] = e.Message };
                }
                try
                {
                    Answer(context.Response, status, body);
                }
                catch (Exception)
                {
                    // The caller went away; the next request is served all the same.
                }
            }
        }

        private object Dispatch(HttpListenerRequest request)
        {
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            var segments = request.Url.AbsolutePath.Substring(_basePath.Length).Split('/').Select(Uri.UnescapeDataString).ToList();
            // The longest known route wins; the segments after it are the call's Rest.
            for (int length = segments.Count; length > 0; length--)
            {
                if (_routes.TryGetValue(string.Join("/", segments.Take(length)), out var answer))
                {
                    var call = new Call(request, body, segments.Skip(length).ToList());
                    if (_signChecks.TryGetValue(segments[0], out var check)) check(call);
                    object data = answer(call);
                    return data as byte[] ?? (object)new JObject { ["code"] = 200, ["msg"] = "ok", ["data"] = data == null ? null : JToken.FromObject(data) };
                }
            }
            throw new StubError(404, "no route " + request.Url.AbsolutePath);
        }

        private static void Answer(HttpListenerResponse response, int status, object body)
        {
            byte[] bytes = body as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            response.StatusCode = status;
            response.ContentType = body is byte[] ? "application/octet-stream" : "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private string Secret(string clientId)
        {
            if (clientId == null || !_secrets.TryGetValue(clientId, out string secret)) throw new StubError(401, "unknown client " + clientId);
            return secret;
        }

        /// <summary>
        /// SIGN: AES JSON {time, token, salt, clientId, uid[, uuid]}, token = Md5(salt + time + uid [+ uuid] + secret + salt).
        /// </summary>
        private void CheckSign(Call call, bool withUuid)
        {
            JObject sign = ReadSign(call.Request.Headers["SIGN"], "SIGN");
            string salt = (string)sign["salt"];
            string token = (salt + sign["time"] + sign["uid"] + (withUuid ? sign["uuid"] : null) + Secret((string)sign["clientId"]) + salt).Md5(32);
            if (token != (string)sign["token"]) throw new StubError(401, "SIGN token does not match");
        }

        private static JObject ReadSign(string header, string name)
        {
            if (string.IsNullOrEmpty(header)) throw new StubError(401, name + " missing");
            try
            {
                return JObject.Parse(SafeUtil.AesDecrypt(header, ""));
            }
            catch (Exception)
            {
                throw new StubError(401, name + " unreadable");
            }
        }

        private long NextId()
        {
            return ++_lastId;
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Stores a record with a new id and its dates.
        /// </summary>
        private JObject Save(List<JObject> table, JObject record)
        {
            record["id"] = NextId();
            record["created_at"] = record["updated_at"] = Now();
            table.Add(record);
            return record;
        }

        private static JObject Find(IEnumerable<JObject> table, Func<JObject, bool> match, string what)
        {
            return table.FirstOrDefault(match) ?? throw new StubError(404, what + " not found");
        }

        private static JObject Find(IEnumerable<JObject> table, long id, string what)
        {
            return Find(table, r => (long)r["id"] == id, what);
        }

        private static bool Delete(List<JObject> table, long id, string what)
        {
            return table.Remove(Find(table, id, what));
        }

        /// <summary>
        /// A filter value of null, empty or "0" means any.
        /// </summary>
        private static bool Is(JObject record, string field, string value)
        {
            return string.IsNullOrEmpty(value) || value == "0" || (string)record[field] == value;
        }

        private static JObject Page(IEnumerable<JObject> records, int page, int perpage)
        {
            var all = records.ToList();
            perpage = Math.Max(perpage, 1);
            return new JObject
            {
                ["current_page"] = page,
                ["data"] = new JArray(all.Skip((page - 1) * perpage).Take(perpage)),
                ["last_page"] = Math.Max(1, (all.Count + perpage - 1) / perpage),
                ["per_page"] = perpage,
                ["total"] = all.Count,
            };
        }

        private static JObject Page(IEnumerable<JObject> records, Call call)
        {
            return Page(records, call.Int("page", 1), call.Int("perpage", 10));
        }

        /// <summary>
        /// OSS storage: PUT oss/{bucket}/{key} keeps the bytes, GET gives them back.
        /// </summary>
        private object Storage(Call call)
        {
            string key = string.Join("/", call.Rest);
            if (call.Rest.Count < 2 || call.Rest[0] == "") throw new StubError(400, "bucket and key required");
            if (call.Request.HttpMethod == "PUT")
            {
                _objects[key] = call.Body;
                return key;
            }
            return _objects.TryGetValue(key, out byte[] bytes) ? bytes : throw new StubError(404, "no object " + key);
        }
    }
}
