/*
 * Category record with id, name and parent id under snake_case property names. ToString joins the
 * id and the name.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class Category
    {
        /// <summary>
        /// Id kategorii.
        /// </summary>
        public int category_id { get; set; }
        /// <summary>
        /// Nazwa kategorii.
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Id kategorii nadrzędnej.
        /// </summary>
        public int parent_id { get; set; }

        public Category(int category_id, string name, int parent_id)
        {
            this.category_id = category_id;
            this.name = name;
            this.parent_id = parent_id;
        }

        public override string ToString()
        {
            // Category 5 named Shoes prints as "5 Shoes".
            return string.Format("{0} {1}", category_id, name);
        }
    }
}
