/*
 * Wraps Newtonsoft.Json: objects become indented JSON with null members dropped and one fixed date
 * format, and JSON text becomes a typed object, with failed input logged through LogUtil before
 * the error is rethrown.
 */
using System;
using Newtonsoft.Json;

namespace Infrastructure.Utils
{
    /// <summary>
    /// 序列化/反序列化JSON工具类
    /// </summary>
    public static class JsonUtil
    {
        /// <summary>
        /// 对象序列化成JSON
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ObjectToJson(this object obj)
        {
            var settings = new JsonSerializerSettings();
            // Null members are left out, so an object with A = null and B = 1 is written with only
            // B.
            settings.NullValueHandling = NullValueHandling.Ignore;
            // Every date value uses this pattern, so fractional seconds and time zone information
            // are not written.
            settings.DateFormatString = "yyyy-MM-dd HH:mm:ss";
            return JsonConvert.SerializeObject(obj, Formatting.Indented, settings);
        }

        /// <summary>
        /// JSON反序列化成对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T JsonToObject<T>(string json)
        {
            // Null and empty input fail here with a plain Exception before reaching the
            // deserializer, while whitespace-only input passes on to it.
            if (json == null || json.Equals("")) throw new Exception("JSON不能为空");
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                LogUtil.WriteErrorLog("解析JSON失败：" + json, e);
                // A bare throw rethrows the original exception with its stack trace after the log
                // entry is written.
                throw;
            }
        }
    }
}
