/*
 * Uploads local files or byte arrays into the one bucket named in AliyunOSSModel, through an
 * Aliyun OSS client built from those settings. Two instance fields are shared by the uploads:
 * RemotObjectNamePath, the folder prefix placed before object names, and RemoteFileUrl, the bucket
 * URL built for the latest prefixed name, which GetRemoteFileUrl returns. UploadFile with isSetDir
 * 1 sets the prefix to a year/month folder. UploadFileV2 and UploadBytes reuse whatever prefix is
 * current, so call SetRemotObjectName first to choose a custom folder. Failed uploads surface as a
 * plain Exception with a prefixed message.
 */
using System;
using System.IO;
using System.Net;
using Infrastructure.Models.Clients;
using Infrastructure.Utils;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Aliyun.OSS.Model;

namespace Infrastructure.Clients.Aliyuns
{
    public class AliyunOSSClient
    {
        private OssClient _client { get; set; }

        private string RemoteFileUrl { get; set; }
        private string RemotObjectNamePath { get; set; } = "";

        public AliyunOSSClient()
        {
            ClientConfiguration conf = new ClientConfiguration();
            conf.ConnectionTimeout = AliyunOSSModel.AliyunConnectionTimeout;
            //创建OSSClient实例（实例化）
            _client = new OssClient(AliyunOSSModel.AliyunEndpoint, AliyunOSSModel.AliyunAccessKeyId,
                AliyunOSSModel.AliyunAccessKeySecret, conf);
        }

        private void GetRemotObjectName()
        {
            // Builds the picture path followed by a four-digit year and a two-digit month, both
            // read from the local clock.
            RemotObjectNamePath = AliyunOSSModel.AliyunOSSPicPath + "/" + DateTime.Now.ToString("yyyy") + "/" +
                                  DateTime.Now.ToString("MM");
        }

        private string GetPathFileName(string objectName)
        {
            //服务器OSS路径
            objectName = RemotObjectNamePath + "/" + objectName;
            // RemoteFileUrl is recorded here, before PutObject runs, so it holds the new name even
            // if the upload then fails.
            RemoteFileUrl = AliyunOSSModel.AliyunBucketEndpoint + objectName;
            return objectName;
        }

        public void SetRemotObjectName(string path)
        {
            RemotObjectNamePath = path;
        }

        /// <summary>
        /// 得到OSS仓库文件地址
        /// </summary>
        /// <returns></returns>
        public string GetRemoteFileUrl()
        {
            return RemoteFileUrl;
        }

        /// <summary>
        ///文件上传  Object是OSS中保存的一个文件，单个Object的大小限制为5TB
        /// </summary>
        /// <param name="localFilename">本地文件名</param>
        /// <param name="objectName">ObjectName是文件在OSS保存的唯一标识</param>
        /// <param name="isSetDir">自动创建默认存放目录</param>
        public void UploadFile(string localFilename, string objectName, int isSetDir)
        {
            // Any value other than 1 uploads under objectName exactly as given. In that case
            // RemoteFileUrl keeps the value from an earlier upload.
            if (isSetDir == 1)
            {
                GetRemotObjectName();
                objectName = GetPathFileName(objectName);
            }

            // Only OssException is rewrapped below; any other exception from PutObject reaches the
            // caller unchanged.
            try
            {
                var result = _client.PutObject(AliyunOSSModel.AliyunBucketName, objectName, localFilename);
                if (result.HttpStatusCode != HttpStatusCode.OK)
                {
                    // A non-OK status is raised as an OssException carrying the serialized result,
                    // so the catch gives it the same message form as SDK errors.
                    throw new OssException(JsonUtil.ObjectToJson(result));
                }
            }
            catch (OssException e)
            {
                throw new Exception("上传图片失败：" + e.Message);
            }
        }

        /// <summary>
        ///文件上传自定义规则 Object是OSS中保存的一个文件，单个Object的大小限制为5TB
        /// </summary>
        /// <param name="localFilename">本地文件名</param>
        /// <param name="objectName">ObjectName是文件在OSS保存的唯一标识</param>
        public void UploadFileV2(string localFilename, string objectName)
        {
            // Prepends whatever prefix is current: the year/month folder from an earlier
            // UploadFile, or the path passed to SetRemotObjectName.
            objectName = GetPathFileName(objectName);

            try
            {
                var result = _client.PutObject(AliyunOSSModel.AliyunBucketName, objectName, localFilename);
                if (result.HttpStatusCode != HttpStatusCode.OK)
                {
                    throw new OssException(JsonUtil.ObjectToJson(result));
                }
            }
            catch (OssException e)
            {
                throw new Exception("上传图片失败：" + e.Message);
            }
        }

        /// <summary>
        /// 字节流上传 二进制上传使用情况 适合获取Bitmap  GetPictureByBitMap
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="objectName"></param>
        public void UploadBytes(byte[] bytes, string objectName)
        {
            objectName = GetPathFileName(objectName);

            try
            {
                var request = new PutObjectRequest(AliyunOSSModel.AliyunBucketName, objectName, new MemoryStream(bytes));
                var result = _client.PutObject(request);
                if (result.HttpStatusCode != HttpStatusCode.OK)
                {
                    throw new OssException(JsonUtil.ObjectToJson(result));
                }
            }
            catch (OssException e)
            {
                throw new Exception("上传字节流失败：" + e.Message);
            }
        }
    }
}
