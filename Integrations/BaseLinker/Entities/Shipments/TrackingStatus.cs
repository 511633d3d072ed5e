/*
 * Package and PackageHistory read tracking_status into this enum; explicit values run 0 to 11,
 * with Unknown as the zero default.
 */
namespace GALBEVIA.Integrations.BaseLinker.Entities.Shipments
{
    public enum TrackingStatus
    {
        Unknown = 0,
        CourierLabelCreated = 1,
        Shipped = 2,
        NotDelivered = 3,
        OutForFelivery = 4,
        Delivered = 5,
        Return = 6,
        Aviso = 7,
        WaitingAtPoint = 8,
        Lost = 9,
        Canceled = 10,
        OnTheWay = 11
    }
}
