/*
 * Sends log entries to a log service without waiting for them: each call creates a new
 * LogServiceClient and runs its push on a thread-pool task, tagging every entry with the shared
 * static Source.
 */
using Infrastructure.Clients.LogServices;
using Infrastructure.Models.Responses.LogServices;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace Infrastructure.Utils
{
    public class CloudLogUtil
    {
        /// <summary>
        /// Both upload methods read this inside their tasks, so the value used is the one current
        /// when the task runs, not when it was queued.
        /// </summary>
        public static string Source = "";

        public static bool UploadLog(object data)
        {
            var logServiceClient = new LogServiceClient();
            Task.Run(() => logServiceClient.LogPush(JsonConvert.SerializeObject(data), Source));
            // The method returns true once the push is queued, whatever the push's outcome, since
            // the task is never awaited.
            return true;
        }

        public static bool UploadLogV2(string type, string message, Dictionary<string, object> data)
        {
            var logServiceClient = new LogServiceClient();
            Task.Run(() => logServiceClient.LogPushV2(Source, type, message, data));
            return true;
        }
    }
}
