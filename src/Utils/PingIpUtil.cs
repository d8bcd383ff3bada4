/*
 * Runs ping through a hidden cmd.exe process and maps the text output to a short status string,
 * matching both English and Chinese wordings of each outcome. Empty input, or input with
 * characters outside letters, digits, dot, colon and hyphen, returns a status without starting any
 * process.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Infrastructure.Utils
{
    public class PingIpUtil
    {
        /// <summary>
        /// 使用cmd命令ping
        /// </summary>
        /// <param name="strIp"></param>
        /// <returns></returns>
        public string CmdPing(string strIp)
        {
            if (string.IsNullOrEmpty(strIp))
            {
                return "IP为空";
            }

            // Only letters, digits and . : - are accepted, which admits IPv4, IPv6 and host names,
            // while spaces, & and other command syntax cannot reach the line written to cmd.
            if (!Regex.IsMatch(strIp, @"^[A-Za-z0-9.:\-]+$"))
            {
                return "无法解析";
            }

            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();

            p.StandardInput.WriteLine("ping " + strIp);
            // Sending exit makes cmd end after ping, which closes standard output so that
            // ReadToEnd below can return; without it the read would keep waiting.
            p.StandardInput.WriteLine("exit");

            string strRst = p.StandardOutput.ReadToEnd();

            string strResult;
            // The checks run in order and the first match wins, so output with some loss and
            // timeouts gives the timeout status. Output that matches none of the checks is
            // returned whole.
            if (strRst.IndexOf("(0% loss)") != -1 || strRst.IndexOf(@"(0% 丢失)") != -1)
            {
                strResult = "正常";
            }
            else if (strRst.IndexOf("Destination host unreachable.") != -1)
            {
                strResult = "无法到达目的主机";
            }
            else if (strRst.IndexOf("请求找不到主机") != -1)
            {
                strResult = "请求找不到主机";
            }
            else if (strRst.IndexOf("Request timed out.") != -1 || strRst.IndexOf("请求超时") != -1)
            {
                strResult = "超时";
            }
            else if (strRst.IndexOf("Unknown host") != -1)
            {
                strResult = "无法解析";
            }
            else
            {
                strResult = strRst;
            }
            p.Close();

            return strResult;
        }
    }
}
