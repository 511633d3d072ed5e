/*
 * Describes a product through read/write properties only, with no behaviour, so an implementer
 * such as ProductBase can be filled in field by field. Both price forms and TaxRate are stored
 * separately, and nothing in the contract ties them together.
 */
using System.Collections.Generic;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;

namespace GALBEVIA.Integrations.BaseLinker.Common.Interface
{
    public interface IProduct
    {
        string Id { get; set; }
        string EAN { get; set; }
        string SKU { get; set; }
        string Name { get; set; }
        int Quantity { get; set; }
        float PriceBrutto { get; set; }
        float PriceNetto { get; set; }
        int TaxRate { get; set; }
        float Weight { get; set; }
        string Description { get; set; }
        string DescriptionExtra1 { get; set; }
        string DescriptionExtra2 { get; set; }
        string DescriptionExtra3 { get; set; }
        string DescriptionExtra4 { get; set; }
        string ManufacturerName { get; set; }
        int CategoryId { get; set; }
        string[] Images { get; set; }
        List<Parameters.Feature> Features { get; set; }
    }
}
