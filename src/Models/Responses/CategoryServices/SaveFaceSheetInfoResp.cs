/*
 * An empty subclass; all fields come from CategoryServiceResponse.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class SaveFaceSheetInfoResp : CategoryServiceResponse
    {
    }
}
