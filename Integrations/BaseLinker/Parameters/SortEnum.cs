/*
 * Sort orders pairing id, name, quantity or price with an ascending or descending direction.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace GALBEVIA.Integrations.BaseLinker.Parameters
{
    /// <summary>
    /// StringEnumConverter writes the EnumMember text rather than the integer, so nameDESC goes out
    /// as "name DESC", not 5.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SortEnum
    {
        [EnumMember(Value = "id ASC")]
        idASC,
        [EnumMember(Value = "name ASC")]
        nameASC,
        [EnumMember(Value = "quantity ASC")]
        quantityASC,
        [EnumMember(Value = "price ASC")]
        priceASC,
        [EnumMember(Value = "id DESC")]
        idDESC,
        [EnumMember(Value = "name DESC")]
        nameDESC,
        [EnumMember(Value = "quantity DESC")]
        quantityDESC,
        [EnumMember(Value = "price DESC")]
        priceDESC
    }
}
