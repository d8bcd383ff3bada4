/*
 * Declares nothing new and relies on the inherited code, msg and data.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class GetCategoryRelationResp : CategoryServiceResponse
    {
    }
}
