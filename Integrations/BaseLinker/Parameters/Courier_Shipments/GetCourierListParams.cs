/*
 * Has no members, so an instance stands for a courier list request with no parameters.
 */
namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class GetCourierListParams
    {
    }
}
