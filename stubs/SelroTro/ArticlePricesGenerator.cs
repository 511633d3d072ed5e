// Stand-in for the ERP's sale price calculation (SelroTro.MotoDB.Sprzedaz): the article's sale price
// in the default currency times its prefix rate, less the contractor's discount for the article's
// discount group, in the contractor's currency.
using System;
using System.Collections.Generic;
using Dapper;
using Devart.Data.PostgreSql;
using SelroTro.MotoDB.Sprzedaz.Contractor;
using SelroTro.MotoDB.Sprzedaz.Exchange;
using SelroTro.MotoDB.Sprzedaz.Exchange.Rates;

namespace SelroTro.MotoDB.Sprzedaz
{
    /// <summary>The price data of one article row.</summary>
    public class ArticleDataRowMapped
    {
        public int DiscountGroupId { get; }
        public string Prefix { get; }
        public decimal BasePrice { get; }
        public int BaseSalesCurrencyId { get; }
        public decimal BaseSalesPrice { get; }
        public bool BasePriceNegativeDiscount { get; }

        public ArticleDataRowMapped(int articleId, int discountGroupId, string prefix, decimal basePrice, int baseSalesCurrencyId, decimal baseSalesPrice, bool basePriceNegativeDiscount)
        {
            DiscountGroupId = discountGroupId;
            Prefix = prefix;
            BasePrice = basePrice;
            BaseSalesCurrencyId = baseSalesCurrencyId;
            BaseSalesPrice = baseSalesPrice;
            BasePriceNegativeDiscount = basePriceNegativeDiscount;
        }
    }
}

namespace SelroTro.MotoDB.Sprzedaz.Contractor
{
    public static class ContractorDiscounts
    {
        /// <summary>The contractor's discount in percent for a discount group (0 when none is set).</summary>
        public static decimal ForGroup(PgSqlConnection connection, int contractorId, int discountGroupId) =>
            connection.ExecuteScalar<decimal?>("select rabat_procentowy from rabat where kontr_id = :contractorId and nr_grupy_rabatowej = :discountGroupId",
                new { contractorId, discountGroupId }) ?? 0m;
    }
}

namespace SelroTro.MotoDB.Sprzedaz.Exchange.Rates
{
    /// <summary>Rates by key; a key not listed has rate 1.</summary>
    public abstract class RateTable<TKey>
    {
        readonly Dictionary<TKey, decimal> rates;
        protected RateTable(Dictionary<TKey, decimal> rates) { this.rates = rates; }
        public decimal Rate(TKey key) => key != null && rates.TryGetValue(key, out var rate) ? rate : 1m;
    }

    public class ProductPrefixRates : RateTable<string>
    {
        public ProductPrefixRates(Dictionary<string, decimal> rates) : base(rates) { }
    }

    public class ExportExchangeRates : RateTable<decimal>
    {
        public ExportExchangeRates(Dictionary<decimal, decimal> rates) : base(rates) { }
    }

    public class RetailExchangeRates : RateTable<decimal>
    {
        public RetailExchangeRates(Dictionary<decimal, decimal> rates) : base(rates) { }
    }
}

namespace SelroTro.MotoDB.Sprzedaz.Exchange
{
    public class ExchangeRates
    {
        readonly ProductPrefixRates prefixRates;
        readonly ExportExchangeRates exportRates;
        readonly RetailExchangeRates retailRates;
        readonly int defaultCurrencyId;

        public ExchangeRates(ProductPrefixRates prefixRates, ExportExchangeRates exportRates, RetailExchangeRates retailRates, int defaultCurrencyId)
        {
            this.prefixRates = prefixRates;
            this.exportRates = exportRates;
            this.retailRates = retailRates;
            this.defaultCurrencyId = defaultCurrencyId;
        }

        public decimal PrefixRate(string prefix) => prefixRates.Rate(prefix);

        /// <summary>An amount in the given currency, in the default currency (at the retail rate).</summary>
        public decimal ToDefaultCurrency(decimal amount, int currencyId) => currencyId == defaultCurrencyId ? amount : amount * retailRates.Rate(currencyId);

        /// <summary>An amount in the default currency, in the given currency (at the export rate).</summary>
        public decimal FromDefaultCurrency(decimal amount, int currencyId) => currencyId == defaultCurrencyId ? amount : amount / exportRates.Rate(currencyId);
    }
}

namespace SelroTro.MotoDB.Sprzedaz.Prices.Generators
{
    public class ArticlePrices
    {
        public decimal? CustomerPrice { get; set; }
    }

    public class ArticlePricesGenerator
    {
        /// <summary>
        /// A negative discount (a mark-up) counts only when the contractor has it reckoned
        /// ('T'); on an article so marked it is then taken on the base price.
        /// </summary>
        public ArticlePrices RecalculateArticlePrices(int kontrId, char wyliczanieUjemnegoRabatu, int nrWaluty, int magazynId,
            PgSqlConnection connection, ExchangeRates exchangeRates, ArticleDataRowMapped article)
        {
            var discount = ContractorDiscounts.ForGroup(connection, kontrId, article.DiscountGroupId);
            if (discount < 0 && wyliczanieUjemnegoRabatu != 'T')
                discount = 0;
            var price = discount < 0 && article.BasePriceNegativeDiscount
                ? article.BasePrice
                : exchangeRates.ToDefaultCurrency(article.BaseSalesPrice, article.BaseSalesCurrencyId);
            price = price * exchangeRates.PrefixRate(article.Prefix) * (1 - discount / 100);
            return new ArticlePrices { CustomerPrice = Math.Round(exchangeRates.FromDefaultCurrency(price, nrWaluty), 2) };
        }
    }
}
