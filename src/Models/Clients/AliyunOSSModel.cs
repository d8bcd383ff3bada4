/*
 * Static, process-wide settings for the Aliyun OSS connection, read wherever OSS is used. Every
 * value is null until assigned, except BucketName, which defaults to empty, and
 * AliyunConnectionTimeout, which defaults to 20000.
 */
namespace Infrastructure.Models.Clients
{
    public class AliyunOSSModel
    {
        public static string AliyunBucketEndpoint { get; set; }


        public static string AliyunOSSPicPath { get; set; }

        public static string AliyunEndpoint { get; set; }


        public static string AliyunAccessKeyId { get; set; }


        public static string AliyunAccessKeySecret { get; set; }


        public static string AliyunBucketName { get; set; }


        public static string BucketName { get; set; } = "";

        public static int AliyunConnectionTimeout { get; set; } = 20000;
    }
}
