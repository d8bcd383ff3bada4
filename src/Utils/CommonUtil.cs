using System;

namespace Infrastructure.Utils
{
    /// <summary>
    /// 通用工具类
    /// </summary>
    public class CommonUtil
    {
        // One shared generator, so calls close together do not repeat a seed.
        private static readonly Random Random = new Random();

        /// <summary>
        /// 获取min到max之间（含两端）的随机数
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int GetRandNum(int min, int max)
        {
            lock (Random)
            {
                return Random.Next(min, max + 1);
            }
        }
    }
}
