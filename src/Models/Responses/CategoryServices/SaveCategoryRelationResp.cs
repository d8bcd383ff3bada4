/*
 * Adds no members; it inherits code, msg and JToken data.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class SaveCategoryRelationResp : CategoryServiceResponse
    {
    }
}
