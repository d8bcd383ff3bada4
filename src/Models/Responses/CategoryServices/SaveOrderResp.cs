/*
 * Declares nothing of its own beyond the shared category envelope.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class SaveOrderResp : CategoryServiceResponse
    {
    }
}
