/*
 * Stores product data for IProduct without any behaviour: every property is a virtual
 * auto-property with no validation, so derived classes can override any of them. Images and
 * Features start as null until assigned.
 */
using System.Collections.Generic;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;
using GALBEVIA.Integrations.BaseLinker.Common.Parameters;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class ProductBase : IProduct
    {
        public virtual string Id { get; set; }
        public virtual string EAN { get; set; }
        public virtual string SKU { get; set; }
        public virtual string Name { get; set; }
        public virtual int Quantity { get; set; }
        /// <summary>
        /// Prices are float and are set independently, so nothing here keeps PriceBrutto consistent
        /// with PriceNetto and TaxRate.
        /// </summary>
        public virtual float PriceBrutto { get; set; }
        public virtual float PriceNetto { get; set; }
        public virtual int TaxRate { get; set; }
        public virtual float Weight { get; set; }
        public virtual string Description { get; set; }
        public virtual string DescriptionExtra1 { get; set; }
        public virtual string DescriptionExtra2 { get; set; }
        public virtual string DescriptionExtra3 { get; set; }
        public virtual string DescriptionExtra4 { get; set; }
        public virtual string ManufacturerName { get; set; }
        public virtual int CategoryId { get; set; }
        public virtual string[] Images { get; set; }
        public virtual List<Feature> Features { get; set; }
    }
}
