/*
 * Adds no members; the reply shape is the inherited category envelope.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class SaveLogisticsInfoResp : CategoryServiceResponse
    {
    }
}
