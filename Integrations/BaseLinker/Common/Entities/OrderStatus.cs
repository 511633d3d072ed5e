using System;
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Colour is kept as text in the JSON form the panel uses.
    /// </summary>
    public class OrderStatus
    {
        /// <summary>
        /// ID statusu
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }
        /// <summary>
        /// Nazwa statusu wyświetlana w panelu
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// Nazwa statusu wyświetlana jako informacja dla klientów
        /// </summary>
        [JsonProperty(PropertyName = "name_for_customer")]
        public string NameForCustomer { get; set; }
        /// <summary>
        /// Format koloru (np: "#fafafa")
        /// </summary>
        [JsonProperty(PropertyName = "color")]
        public string Color { get; set; }

        public OrderStatus()
        {
        }

        /// <summary>
        /// The colour is written as a "#rrggbb" value.
        /// </summary>
        public OrderStatus(int id, string name, string nameForCustomer, System.Drawing.Color color)
        {
            this.Id = id;
            this.Name = name;
            this.NameForCustomer = nameForCustomer;
            this.Color = string.Format("#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
        }

        public OrderStatus(int id, string name, string nameForCustomer, String color)
        {
            this.Id = id;
            this.Name = name;
            this.NameForCustomer = nameForCustomer;
            this.Color = color;
        }
    }
}
