/*
 * Order helpers: a gross total made of the delivery price plus each product's gross price times
 * its quantity, and a Validate check. Validate runs fixed checks in order and reports the first
 * failure as an OrderProcessingDetails carrying the order id.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using System;
using System.Linq;

namespace GALBEVIA.Integrations.BaseLinker.Common.ExtensionMethods
{
    public static class OrderExtensions
    {
        /// <summary>
        /// Wylicza wartość zamówienia człącznie z wysyłką w cenie BRUTTO.
        /// </summary>
        /// <param name="order">Zamówienie</param>
        public static decimal CalculateTotalValue(this Order order)
        {
            // A null product list totals just the delivery. Delivery 15 with products 10×3 and
            // 5.5×2 gives 15 + 30 + 11 = 56.
            decimal result = order.DeliveryPrice;

            if (order.Products != null)
            {
                foreach (var product in order.Products)
                {
                    result += product.CalculateProductTotalValue();
                }
            }

            return result;
        }

        /// <summary>
        /// Wylicza wartość produktu w zamówieniu w cenie BRUTTO.
        /// </summary>
        /// <param name="product">Produkt w zamówieniu</param>
        public static decimal CalculateProductTotalValue(this OrderProduct product)
        {
            return product.PriceBrutto * product.Quantity;
        }

        /// <summary>
        /// The out value stays null whenever true is returned. A null order throws instead of
        /// returning false, and every message starts with the local time of the check.
        /// </summary>
        public static bool Validate(this Order order, out OrderProcessingDetails orderProcessingDetailsErrors, bool allowNotComfirmed = false)
        {
            orderProcessingDetailsErrors = null;

            if (order == null)
            {
                throw new ArgumentNullException($"{DateTime.Now} Nie można walidować nie istniejącego zamówienia");
            }

            // A missing or empty product list fails this check.
            if (order.Products == null || !order.Products.Any())
            {
                orderProcessingDetailsErrors = new OrderProcessingDetails(order.OrderId, $"{DateTime.Now} ,Nie można utworzyć rezerwacji - brak produktów. ");
                return false;
            }

            if (order.Products.Any(p => string.IsNullOrEmpty(p.ProductId)))
            {
                // Names are joined so that each one after the first gets its own line and label.
                // Products A and B give "Nazwa:A, \nNazwa:B" once the message adds the leading
                // "Nazwa:".
                string result = string.Join(", \nNazwa:",
                    order.Products.Where(p => string.IsNullOrEmpty(p.ProductId)).Select(p => p.Name));

                orderProcessingDetailsErrors = new OrderProcessingDetails(order.OrderId, $"{DateTime.Now} , Następujące produkty nie posiadają ProductId : \nNazwa:{result}");
                return false;
            }

            if (order.Products.Any(p => string.IsNullOrEmpty(p.SKU)))
            {
                string result = string.Join(", \nNazwa:",
                     order.Products.Where(p => string.IsNullOrEmpty(p.SKU)).Select(p => p.Name));
                orderProcessingDetailsErrors = new OrderProcessingDetails(order.OrderId, $"{DateTime.Now} , Następujące produkty nie posiadają numeru SKU (PrefixIndex): \nNazwa:{result}");
                return false;
            }

            // Skipped when allowNotComfirmed is true, so an unconfirmed order passes once the
            // product checks succeed.
            if (!allowNotComfirmed && order.Confirmed == false)
            {
                orderProcessingDetailsErrors = new OrderProcessingDetails(order.OrderId, $"{DateTime.Now} , Zamówienie nie zostało potwierdzone!");
                return false;
            }

            return true;
        }
    }
}
