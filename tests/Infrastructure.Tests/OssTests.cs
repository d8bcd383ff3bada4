/*
 * Checks the OSS client against the local server that Settings starts. Each upload sends the bytes
 * of a small temp file, and the test reads the stored object back over HTTP to compare them. The
 * client remembers the URL of its last upload, and GetRemoteFileUrl returns it, so each assertion
 * on that URL must follow the upload it checks. The failure test empties the shared static bucket
 * name and restores it in finally, because other tests read that value.
 */
using System;
using System.IO;
using System.Net;
using Infrastructure.Clients.Aliyuns;
using Infrastructure.Models.Clients;
using Xunit;

namespace Infrastructure.Tests
{
    public class OssTests
    {
        /// <summary>
        /// GetTempFileName creates this file empty, and the constructor then fills it with _bytes,
        /// so each test instance has its own file.
        /// </summary>
        private readonly string _local = Path.GetTempFileName();
        private readonly byte[] _bytes = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };

        public OssTests()
        {
            Settings.Apply();
            File.WriteAllBytes(_local, _bytes);
        }

        private static byte[] Fetch(string url)
        {
            using (var web = new WebClient())
            {
                return web.DownloadData(url);
            }
        }

        [Fact]
        public void UploadFileStoresUnderDatedPathAndUrlServesIt()
        {
            var client = new AliyunOSSClient();
            client.UploadFile(_local, "a.png", 1);
            string url = client.GetRemoteFileUrl();
            // With flag 1 the object key is the pics path, then a yyyy/MM folder taken from
            // DateTime.Now, then the given name.
            Assert.Equal(Settings.Prefix + "oss/bucket/pics/" + DateTime.Now.ToString("yyyy/MM") + "/a.png", url);
            Assert.Equal(_bytes, Fetch(url));
        }

        [Fact]
        public void UploadWithoutDirOrWithCustomPrefix()
        {
            var client = new AliyunOSSClient();
            client.UploadFile(_local, "a.png", 1);
            string last = client.GetRemoteFileUrl();
            // With flag 0 the name alone is the key. The next assertion shows that this call
            // leaves the remembered URL unchanged.
            client.UploadFile(_local, "x/b.png", 0);
            Assert.Equal(last, client.GetRemoteFileUrl());
            Assert.Equal(_bytes, Fetch(Settings.Prefix + "oss/bucket/x/b.png"));

            // After SetRemotObjectName, UploadFileV2 and UploadBytes store objects under that name
            // as the folder instead of pics.
            client.SetRemotObjectName("custom");
            client.UploadFileV2(_local, "c.png");
            Assert.Equal(Settings.Prefix + "oss/bucket/custom/c.png", client.GetRemoteFileUrl());
            Assert.Equal(_bytes, Fetch(client.GetRemoteFileUrl()));
            client.UploadBytes(new byte[] { 7, 8 }, "d.png");
            Assert.Equal(new byte[] { 7, 8 }, Fetch(Settings.Prefix + "oss/bucket/custom/d.png"));
        }

        [Fact]
        public void FailuresReachTheCaller()
        {
            var client = new AliyunOSSClient();
            // A missing local file reaches the caller as FileNotFoundException, not as the wrapped
            // message checked below.
            Assert.Throws<FileNotFoundException>(() => client.UploadFile(_local + ".missing", "e.png", 1));
            AliyunOSSModel.AliyunBucketName = "";
            try
            {
                Assert.StartsWith("上传图片失败：", Assert.Throws<Exception>(() => client.UploadFile(_local, "f.png", 1)).Message);
                Assert.StartsWith("上传图片失败：", Assert.Throws<Exception>(() => client.UploadFileV2(_local, "f.png")).Message);
                Assert.StartsWith("上传字节流失败：", Assert.Throws<Exception>(() => client.UploadBytes(_bytes, "f.png")).Message);
            }
            finally
            {
                AliyunOSSModel.AliyunBucketName = "bucket";
            }
        }
    }
}
