/*
 * Adds no members; the paged list comes back inside the inherited JToken data.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class GetBannedWordListResp : CategoryServiceResponse
    {
    }
}
