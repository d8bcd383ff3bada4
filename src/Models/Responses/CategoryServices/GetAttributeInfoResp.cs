/*
 * An empty subclass that keeps the base reply's untyped data field.
 */
namespace Infrastructure.Models.Responses.CategoryServices
{
    public class GetAttributeInfoResp : CategoryServiceResponse
    {
    }
}
