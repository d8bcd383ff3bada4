/*
 * Adds no members; the answer arrives in the base's untyped data.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class IsCategoryBlackListResp : CategoryServiceResponse
    {
    }
}
