/*
 * Declares no members of its own, so only the inherited request parameters apply.
 */
namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetSeriesParams : BaseLinkerOrdersRequestParams
    {
    }
}
