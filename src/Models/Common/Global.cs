/*
 * Process-wide static values: integer ids that start at 0, encryption keys, and a version string.
 */
using Newtonsoft.Json;
using System;
using System.Reflection;

namespace Infrastructure.Models.Common
{
    public class Global
    {
        public static int Muid
        {
            get;
            set;
        }


        public static int Uuid
        {
            get;
            set;
        }



        public static string AesKey = "YOUR_AES_KEY";

        public static string DesKey = "YOUR_DES_KEY";


        /// <summary>
        /// The version is read once from the assembly that holds Global, not the host executable;
        /// LogPushV2 sends it with each log.
        /// </summary>
        public static string Version { get; set; } = Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
}
