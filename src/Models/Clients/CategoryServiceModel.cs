/*
 * Static settings for the category service. The endpoint has a default that includes its API
 * version path; the client id and secret stay null until set.
 */
namespace Infrastructure.Models.Clients
{
    public class CategoryServiceModel
    {
       
        public static string CategoryEndPoint { get; set; } = "http://203.0.113.10:82/api/v1";

        public static string CategoryServiceClientId { get; set; }


        public static string CategoryServiceClientSecret { get; set; }
    }
}
