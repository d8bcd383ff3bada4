/*
 * Static gateway settings read by GatewayServiceClient when signing. ClientId, Secret and the Muid
 * field must be assigned first.
 */
namespace Infrastructure.Models.Clients
{
    public class GatewayServiceModel
    {
        public static string GatewayEndPoint { get; set; } = "http://203.0.113.11";

        public static string ClientId { get; set; }
        public static string Secret { get; set; }

        public static string Muid;
    }
}
