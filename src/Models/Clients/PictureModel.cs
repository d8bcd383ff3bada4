/*
 * Holds the base URL that PictureClient binds to when constructed; changing it later does not
 * affect clients already created.
 */
namespace Infrastructure.Models.Clients
{
    public class PictureModel
    {
        public static string PictureEndPoint { get; set; }= "http://203.0.113.12:8888/api/v1";
    }
}
