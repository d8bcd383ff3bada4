/*
 * Converts times to whole Unix seconds measured from a UTC epoch. ConvertDateTime returns the
 * count as a string, while GetCurrentTimestamp returns it as a long for the current instant.
 */
using System;

namespace Infrastructure.Utils
{
    /// <summary>
    /// 时间工具类
    /// </summary>
    public class TimeUtil
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 时间转Unix时间戳（秒）
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string ConvertDateTime(DateTime time)
        {
            // ToUniversalTime treats a time of Unspecified kind as local. The cast drops any
            // fraction, so 1.9 seconds past the epoch gives "1".
            return ((long)(time.ToUniversalTime() - UnixEpoch).TotalSeconds).ToString();
        }

        /// <summary>
        /// 当前Unix时间戳（秒）
        /// </summary>
        /// <returns></returns>
        public static long GetCurrentTimestamp()
        {
            return (long)(DateTime.UtcNow - UnixEpoch).TotalSeconds;
        }
    }
}
