/*
 * Adds no members; it reads code, msg and JToken data from the base.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class GetAllBannedWordsResp : CategoryServiceResponse
    {
    }
}
