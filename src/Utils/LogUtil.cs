/*
 * Appends error lines to a per-day file in a Logs folder beside the application, optionally
 * followed by an exception's full text. Both overloads end in the two-argument one. A static lock
 * serializes directory creation and appends, so concurrent writers in this process don't
 * interleave lines or race on creating the folder.
 */
using System;
using System.IO;

namespace Infrastructure.Utils
{
    /// <summary>
    /// 日志工具类，日志写入程序目录下的Logs文件夹
    /// </summary>
    public class LogUtil
    {
        private static readonly object FileLock = new object();

        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="message"></param>
        public static void WriteErrorLog(string message)
        {
            WriteErrorLog(message, null);
        }

        /// <summary>
        /// 写错误日志（含异常）
        /// </summary>
        /// <param name="message"></param>
        /// <param name="e"></param>
        public static void WriteErrorLog(string message, Exception e)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine;
            if (e != null)
            {
                // An exception's ToString includes its type, its message and its stack trace, so
                // these may span many lines.
                line += e + Environment.NewLine;
            }
            lock (FileLock)
            {
                // Creating a directory that already exists does nothing, so this is repeated on
                // every write.
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), line);
            }
        }
    }
}
