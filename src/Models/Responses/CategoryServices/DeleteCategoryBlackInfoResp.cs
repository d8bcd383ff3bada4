/*
 * An empty subclass; the whole reply shape is inherited from CategoryServiceResponse.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class DeleteCategoryBlackInfoResp : CategoryServiceResponse
    {
    }
}
