/*
 * Static, process-wide settings: a main system code and a service endpoint.
 */
namespace Infrastructure.Models.Responses.CMSServices
{
    public class CMSServiceModel
    {
        public static string MainSystemCode { get; set; }

        public static string CMSServiceEndPoint { get; set; }
    }
}
