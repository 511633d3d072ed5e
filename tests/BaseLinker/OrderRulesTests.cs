/*
 * Checks the order rules that need no database: how an order's total is built, which validation
 * error comes first, how warehouse limits clamp stock, how a status colour is written and how a
 * fraction is read. The two helpers build orders with id 7 and delivery 12.5, and products at 10.5
 * gross times 3, so each product adds 31.5 to the total.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.ExtensionMethods;
using GALBEVIA.Integrations.BaseLinker.Common.Helpers;
using Xunit;

namespace GALBEVIA.Tests.BaseLinker
{
    public class OrderRulesTests
    {
        static Order Order(bool confirmed, params OrderProduct[] products) =>
            new Order { OrderId = 7, Confirmed = confirmed, DeliveryPrice = 12.5m, Products = products };

        static OrderProduct Product(string id, string sku) =>
            new OrderProduct { ProductId = id, SKU = sku, Name = "N" + id, PriceBrutto = 10.5m, Quantity = 3 };

        [Fact]
        public void TotalIsDeliveryPlusGrossPriceTimesQuantity()
        {
            // Two products at 31.5 each plus delivery give 12.5 + 63 = 75.5.
            Assert.Equal(12.5m + 31.5m * 2, Order(true, Product("1", "A1"), Product("2", "A2")).CalculateTotalValue());
            // An order with no products set totals to its delivery price alone.
            Assert.Equal(12.5m, new Order { DeliveryPrice = 12.5m }.CalculateTotalValue());
        }

        [Fact]
        public void ValidationStopsAtFirstFailedCheck()
        {
            // An order without products fails before any product or confirmation check, so its
            // first error is about the products.
            Assert.False(new Order { OrderId = 7 }.Validate(out var noProducts));
            Assert.Contains("brak produktów", noProducts.Errors[0]);

            // Only the first product lacks a ProductId, yet the order still fails, and the result
            // carries the order id 7.
            Assert.False(Order(true, Product("", ""), Product("2", "A2")).Validate(out var noId));
            Assert.Contains("ProductId", noId.Errors[0]);
            Assert.Equal(7, noId.BaseLinkerOrderId);

            Assert.False(Order(true, Product("1", null)).Validate(out var noSku));
            Assert.Contains("SKU", noSku.Errors[0]);
        }

        [Fact]
        public void UnconfirmedOrderPassesOnlyWhenAllowed()
        {
            Assert.False(Order(false, Product("1", "A1")).Validate(out var errors));
            Assert.Contains("potwierdzone", errors.Errors[0]);
            // When unconfirmed orders are allowed, the same order passes and the out value is null
            // rather than an empty result.
            Assert.True(Order(false, Product("1", "A1")).Validate(out errors, allowNotComfirmed: true));
            Assert.Null(errors);
        }

        /// <summary>
        /// Each row traces the clamp. Stock 3 is raised to the minimum 5 and 12 is cut to the
        /// maximum 10. An ignored limit leaves the stock as it is. With minimum 20 above maximum
        /// 10, stock 12 ends at 10, so the maximum wins. With Calculate off the result is 0
        /// whatever the stock.
        /// </summary>
        [Theory]
        [InlineData(3, 5, false, 10, false, true, 5)]
        [InlineData(12, 5, false, 10, false, true, 10)]
        [InlineData(3, 5, true, 10, false, true, 3)]
        [InlineData(12, 5, false, 10, true, true, 12)]
        [InlineData(12, 20, false, 10, false, true, 10)]
        [InlineData(7, 5, false, 10, false, false, 0)]
        public void WarehouseRulesClampStockAndCalculateOffGivesZero(int actual, int min, bool ignoreMin, int max, bool ignoreMax, bool calculate, int expected)
        {
            var warehouse = new Warehouse
            {
                ActualStockQuantity = actual, MinimumStock = min, IgnoreMinimumStock = ignoreMin,
                MaximumStock = max, IgnoreMaximumStock = ignoreMax, Calculate = calculate
            };
            // The clamped value is both returned and stored on the warehouse.
            Assert.Equal(expected, warehouse.ApplyWarehouseRules());
            Assert.Equal(expected, warehouse.BaseLinkerStockQuantity);
        }

        /// <summary>
        /// Red 250, green 250 and blue 10 become fa, fa and 0a: lowercase, two digits each, after a
        /// leading #.
        /// </summary>
        [Fact]
        public void StatusColourIsWrittenAsHex() =>
            Assert.Equal("#fafa0a", new OrderStatus(1, "Nowe", "Nowe", System.Drawing.Color.FromArgb(250, 250, 10)).Color);

        /// <summary>
        /// Whole part 12 and fraction digits 5 give 12.5 whichever separator is passed.
        /// </summary>
        [Theory]
        [InlineData(",")]
        [InlineData(".")]
        public void FractionIsReadWithTheGivenSeparator(string separator) =>
            Assert.Equal(12.5m, FractionHelper.ToFraction(12, 5, separator));
    }
}
