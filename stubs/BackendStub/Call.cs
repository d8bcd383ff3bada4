// Stand-in for the back-end services: one request as a route sees it, with its parameters from the query
// string, a urlencoded form or a multipart form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace BackendStub
{
    public class Call
    {
        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();

        public Call(HttpListenerRequest request, byte[] body, List<string> rest)
        {
            Request = request;
            Body = body;
            Rest = rest;
            ParseForm(request.Url.Query, _parameters);
            string contentType = request.ContentType ?? "";
            string text = Encoding.UTF8.GetString(body);
            if (contentType.StartsWith("application/x-www-form-urlencoded"))
            {
                ParseForm(text, _parameters);
            }
            else if (contentType.StartsWith("multipart/form-data"))
            {
                string boundary = "--" + Regex.Match(contentType, "boundary=\"?([^\";]+)").Groups[1].Value;
                foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
                {
                    int start = part.IndexOf("\r\n\r\n");
                    Match name = Regex.Match(part, "name=\"([^\"]*)\"");
                    if (start < 0 || !name.Success) continue;
                    string value = part.Substring(start + 4);
                    _parameters[name.Groups[1].Value] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                }
            }
        }

        public HttpListenerRequest Request { get; }

        public byte[] Body { get; }

        /// <summary>
        /// The path segments after the route's own path.
        /// </summary>
        public List<string> Rest { get; }

        public string P(string name)
        {
            return _parameters.TryGetValue(name, out string value) ? value : null;
        }

        public string Need(string name)
        {
            string value = P(name);
            if (string.IsNullOrEmpty(value)) throw new StubError(400, "missing parameter " + name);
            return value;
        }

        public long Id(string name)
        {
            return long.Parse(Need(name));
        }

        public int Int(string name, int otherwise)
        {
            return int.TryParse(P(name), out int value) ? value : otherwise;
        }

        public double Num(string name)
        {
            return double.TryParse(P(name), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
        }

        /// <summary>
        /// A parameter that carries JSON text; text that is not JSON fails the call with 400.
        /// </summary>
        public JToken Json(string name)
        {
            return JToken.Parse(Need(name));
        }

        private static void ParseForm(string text, Dictionary<string, string> into)
        {
            foreach (string pair in text.TrimStart('?').Split('&'))
            {
                if (pair.Length == 0) continue;
                string[] kv = pair.Split(new[] { '=' }, 2);
                into[Decode(kv[0])] = kv.Length > 1 ? Decode(kv[1]) : "";
            }
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }
    }

    /// <summary>
    /// A refusal: the HTTP status and the reason sent back as {"code":..., "message":...}.
    /// </summary>
    public class StubError : Exception
    {
        public StubError(int status, string message) : base(message)
        {
            Status = status;
        }

        public int Status { get; }
    }
}
