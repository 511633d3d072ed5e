/*
 * Holds one attribute's id, name and editability for the view and renders them as a multi-line
 * text card; only the name can be changed after construction.
 */
using GALBEVIA.Articles.AttributesAndCategories.GUI.Helpers;
using System.Text;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    public class AttributeViewModel
    {
        public AttributeViewModel(int id, string name, bool editable)
        {
            Id = id;
            Name = name;
            IsEditable = editable;
        }

        public int Id { get; }
        public string Name { get; set; }
        public bool IsEditable { get; }

        /// <summary>
        /// Listuje atrybut za pomocą zmiennej StringBuilder.
        /// </summary>
        /// <returns>Opis atrybutu jako zmienna typu string</returns>
        internal string ToViewString()
        {
            var atrKarta = new StringBuilder();
            atrKarta.AppendLine(string.Format("Id: {0}", Id));
            atrKarta.AppendLine("Nazwa: " + Name);
            // Editability prints as one of two fixed words, and only a non-editable attribute gets
            // a fourth, explanatory line.
            atrKarta.AppendLine("Edycja: " + (IsEditable ? "Tak" : "Nie"));
            if (!IsEditable)
                atrKarta.AppendLine("(Edytowalne są tylko Atrybuty Lokalne)");
            // AppendLine ends every line with a newline, including the last.
            return atrKarta.ToString();
        }
    }
}
