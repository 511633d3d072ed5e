/*
 * Holds one category's id, name and editability for the view and renders them as a text card in
 * the same layout as AttributeViewModel, though ToViewString here is public.
 */
using System.Text;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    public class CategoryViewModel
    {
        public CategoryViewModel(int id, string name, bool editable)
        {
            Id = id;
            Name = name;
            IsEditable = editable;
        }

        public int Id { get; }
        public string Name { get; set; }
        public bool IsEditable { get; }

        /// <summary>
        /// Listuje kategorię za pomocą zmiennej StringBuilder.
        /// </summary>
        /// <returns>Opis kategorii jako zmienna typu string</returns>
        public string ToViewString()
        {
            var katKarta = new StringBuilder();
            katKarta.AppendLine(string.Format("Id: {0}", Id));
            katKarta.AppendLine("Nazwa: " + Name);
            katKarta.AppendLine("Edycja: " + (IsEditable ? "Tak" : "Nie"));
            // Only a non-editable category gets the extra explanatory line, so the card has four
            // lines instead of three.
            if (!IsEditable)
                katKarta.AppendLine("(Edytowalne są tylko Kategorie Lokalne)");
            return katKarta.ToString();
        }
    }
}
