// Stand-in for Aliyun's OSS SDK: the result of an upload, as far as AliyunOSSClient reads it.
using System.Net;

namespace Aliyun.OSS
{
    public class PutObjectResult
    {
        public HttpStatusCode HttpStatusCode { get; set; }
    }
}
