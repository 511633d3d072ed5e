using System;
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// One order line as sent by the platform; the extra constructors build lines locally,
    /// including a delivery cost line.
    /// </summary>
    public class OrderProduct : OrderProductBase
    {
        /// <summary>
        /// Typ bazy danych - profil magazynowy ("db_xxxxx") lub magazyn BaseLinkera ("bl_xxxxx")
        /// </summary>
        [JsonProperty(PropertyName = "storage")]
        public string Storage { get; set; }
        /// <summary>
        /// Nazwa produktu
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// Symbol produktu
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string SKU { get; set; }
        /// <summary>
        /// Kod kreskowy produktu (EAN-13)
        /// </summary>
        [JsonProperty(PropertyName = "ean")]
        public string EAN { get; set; }
        /// <summary>
        /// ID oferty allegro (pusty jeżeli nie dodany)
        /// </summary>
        [JsonProperty(PropertyName = "auction_id")]
        public string AuctionId { get; set; }
        /// <summary>
        /// Dodatkowe atrybuty produktu - String opisujący wybrane cechy oferty Allegro
        /// </summary>
        [JsonProperty(PropertyName = "attributes")]
        public string Attributes { get; set; }
        /// <summary>
        /// Cena produktu brutto
        /// </summary>
        [JsonProperty(PropertyName = "price_brutto")]
        public decimal PriceBrutto { get; set; }
        /// <summary>
        /// Stawka VAT w % (np. 23); 0 - dla stawki NP; -1 - dla stawki ZW
        /// </summary>
        [JsonProperty(PropertyName = "tax_rate")]
        public int TaxRate { get; set; }
        /// <summary>
        /// Ilość sprzedana
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }
        /// <summary>
        /// Waga produktu
        /// </summary>
        [JsonProperty(PropertyName = "weight")]
        public decimal Weight { get; set; }

        public OrderProduct()
        {
        }

        /// <summary>
        /// Turns the delivery cost into a single-unit line using the given article. Convert.ToInt32
        /// rounds the VAT percentage to the nearest even integer at .5, e.g. 22.5 becomes 22 and
        /// 23.5 becomes 24.
        /// </summary>
        public OrderProduct(SimpleArticle deliveryCostArticle, decimal deliveryCostPrice)
        {
            ArticleId     = deliveryCostArticle.Id;
            SKU           = deliveryCostArticle.PrefixIndex;
            Name          = deliveryCostArticle.Name;
            PriceBrutto   = deliveryCostPrice;
            TaxRate       = Convert.ToInt32(deliveryCostArticle.PercentVatRate);
            Quantity      = 1;
        }

        /// <summary>
        /// Copies every own and base field, including ArticleId, which is not serialized and would
        /// otherwise be lost.
        /// </summary>
        public OrderProduct(OrderProduct other)
        {
            this.Storage        = other.Storage;
            this.Name           = other.Name;
            this.SKU            = other.SKU;
            this.EAN            = other.EAN;
            this.AuctionId      = other.AuctionId;
            this.Attributes     = other.Attributes;
            this.PriceBrutto    = other.PriceBrutto;
            this.TaxRate        = other.TaxRate;
            this.Quantity       = other.Quantity;
            this.Weight         = other.Weight;
            this.ProductId      = other.ProductId;
            this.StorageId      = other.StorageId;
            this.OrderProductId = other.OrderProductId;
            this.VariantId      = other.VariantId;
            this.ArticleId      = other.ArticleId;
        }
    }
}
