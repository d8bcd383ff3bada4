/*
 * Adds no members; code, msg and untyped data come from the base.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class AddCategoryBlackInfoResp : CategoryServiceResponse
    {
    }
}
