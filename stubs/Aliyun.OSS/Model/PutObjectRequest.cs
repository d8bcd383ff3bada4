// Stand-in for Aliyun's OSS SDK: an upload of a stream to a bucket key.
using System.IO;

namespace Aliyun.OSS.Model
{
    public class PutObjectRequest
    {
        public PutObjectRequest(string bucketName, string key, Stream content)
        {
            BucketName = bucketName;
            Key = key;
            Content = content;
        }

        public string BucketName { get; }

        public string Key { get; }

        public Stream Content { get; }
    }
}
