// Stand-in for Aliyun's OSS SDK: the error of a failed upload.
using System;

namespace Aliyun.OSS.Common
{
    public class OssException : Exception
    {
        public OssException(string message) : base(message)
        {
        }
    }
}
