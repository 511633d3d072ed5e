namespace GALBEVIA.ECommerce.Common.Enums
{
    /// <summary>
    /// Which of a contractor's addresses is meant: the main one, the delivery one or the invoice one.
    /// </summary>
    public enum AddressType
    {
        Common,
        Delivery,
        Invoice
    }
}
