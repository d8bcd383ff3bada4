/*
 * An empty subclass that shares the category reply envelope.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class SaveAfterOrderResp : CategoryServiceResponse
    {
    }
}
