/*
 * Numbers the order event log types from 1 to 20 and tags each one with a Polish label through
 * EnumStringValueAttribute, which can be read back by reflection. No member has the value 0, so
 * default(OrderEventLogType) matches no named member.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Attributes;

namespace GALBEVIA.Integrations.BaseLinker.Common.Enums
{
    public enum OrderEventLogType
    {
        /// <summary>
        /// Explicit values let members be reordered or inserted without changing any existing
        /// number.
        /// </summary>
        [EnumStringValue("Utworzenie zamówienia")] OrderCreation = 1,
        [EnumStringValue("Pobieranie bezpośredniej realizacji zamówienia (Potwierdzenie Zamówienia)")] DOFdownload = 2,
        [EnumStringValue("Zapłata za zamówienie")] PaymentOfTheOrder = 3,
        /// <summary>
        /// This one event covers the removal of an order, an invoice or a receipt, while
        /// InvoiceDeletion and ReceiptDeletion are separate values.
        /// </summary>
        [EnumStringValue("Usunięcie zamówienia/faktury/paragonu")] RemovalOf = 4,
        [EnumStringValue("Łączenie zamówień")] MergingTheOrders = 5,
        [EnumStringValue("Zamówienie - podział")] SplittingTheOrder = 6,
        [EnumStringValue("Faktura - wystawienie")] IssuingAnInvoice = 7,
        [EnumStringValue("Paragon - wystawienie")] IssuingAReceipt = 8,
        [EnumStringValue("Paczka - utworzenie")] PackageCreation = 9,
        [EnumStringValue("Paczka - usunięcie")] DeletingAPackage = 10,
        [EnumStringValue("Edycja danych dostawy")] EditingDeliveryData = 11,
        [EnumStringValue("Zamówienie - dodanie produktu")] AddingOrderProduct = 12,
        [EnumStringValue("Zamówienie - edycja produktu")] EditingOrderProduct = 13,
        [EnumStringValue("Zamówienie - usunięcie produktu")] RemovingOrderProduct = 14,
        [EnumStringValue("Doanie kupującego do Blacklisty")] AddingBuyerToBlacklist = 15,
        [EnumStringValue("Zamówienie - edycja")] EditingOrderData = 16,
        [EnumStringValue("Zamówienie - skopiowanie")] CopyingAnOrder = 17,
        [EnumStringValue("Zamówienie - zmiana statusu")] OrderStatusChange = 18,
        [EnumStringValue("Faktura - usunięcie")] InvoiceDeletion = 19,
        [EnumStringValue("Paragon - usunięcie")] ReceiptDeletion = 20
    }
}
