/*
 * Adds no members; it inherits the code, msg and data envelope.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class AddBannedWordResp : CategoryServiceResponse
    {
    }
}
