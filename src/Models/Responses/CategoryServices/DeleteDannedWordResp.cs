/*
 * Declares nothing of its own; it reuses the shared category reply envelope.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class DeleteDannedWordResp : CategoryServiceResponse
    {
    }
}
