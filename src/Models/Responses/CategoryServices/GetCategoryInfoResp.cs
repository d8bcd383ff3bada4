/*
 * An empty subclass; its code, msg and data live on CategoryServiceResponse.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class GetCategoryInfoResp : CategoryServiceResponse
    {
    }
}
