// Stand-in for Aliyun's OSS SDK: the client settings that AliyunOSSClient sets.
namespace Aliyun.OSS.Common
{
    public class ClientConfiguration
    {
        /// <summary>
        /// Milliseconds an upload may take.
        /// </summary>
        public int ConnectionTimeout { get; set; } = 100000;
    }
}
