using GALBEVIA.Integrations.BaseLinker.Responses.Orders;

namespace GALBEVIA.Integrations.BaseLinker.Entities
{
    /// <summary>
    /// This class implements response normalizator 'Receipt'
    /// </summary>
    public class Receipt : GetReceiptResponse
    {

    }
}
