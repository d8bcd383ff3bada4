/*
 * Static settings for the commodity service: endpoint, client id and client secret. All are null
 * until the application assigns them.
 */
namespace Infrastructure.Models.Clients
{
    public class CommodityModel
    {
        public static string CommodityEndPoint { get; set; }


        public static string CommodityClientId { get; set; }


        public static string CommodityClientSecret { get; set; }
    }
}
