// Stand-in for Aliyun's OSS SDK (not served by the package registry here): only the members that
// Infrastructure's AliyunOSSClient calls. PutObject really stores the bytes with a plain HTTP PUT to
// {endpoint}/{bucket}/{key}; it sends no OSS request signature.
using System.IO;
using System.Net;
using Aliyun.OSS.Common;
using Aliyun.OSS.Model;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string _endpoint;
        private readonly ClientConfiguration _configuration;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, ClientConfiguration configuration)
        {
            _endpoint = endpoint;
            _configuration = configuration;
        }

        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload)
        {
            using (var content = File.OpenRead(fileToUpload))
            {
                return PutObject(new PutObjectRequest(bucketName, key, content));
            }
        }

        public PutObjectResult PutObject(PutObjectRequest putObjectRequest)
        {
            var request = (HttpWebRequest)WebRequest.Create(
                _endpoint.TrimEnd('/') + "/" + putObjectRequest.BucketName + "/" + putObjectRequest.Key);
            request.Method = "PUT";
            request.Timeout = _configuration.ConnectionTimeout;
            try
            {
                using (var body = request.GetRequestStream())
                {
                    putObjectRequest.Content.CopyTo(body);
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return new PutObjectResult { HttpStatusCode = response.StatusCode };
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse refused)
            {
                // The server answered: its status goes back to the caller.
                using (refused)
                {
                    return new PutObjectResult { HttpStatusCode = refused.StatusCode };
                }
            }
            catch (WebException e)
            {
                throw new OssException(e.Message);
            }
        }
    }
}
