/*
 * Adds no members; it inherits the category envelope unchanged.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class GetCategoryBlackListResp : CategoryServiceResponse
    {
    }
}
