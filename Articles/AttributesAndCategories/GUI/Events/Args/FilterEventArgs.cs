/*
 * Carries the article filter criteria in an event. The constructor sets every value once and the
 * properties are read-only, so a handler sees exactly what the sender passed.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args
{
    /// <summary>
    /// Kryteria filtra artykułów; niewybrane kryterium jest null.
    /// </summary>
    public class FilterEventArgs : EventArgs
    {
        public FilterEventArgs(string prefix, string index, string articleName, int? categoryId, int? attributeId)
        {
            Prefix = prefix;
            Index = index;
            ArticleName = articleName;
            CategoryId = categoryId;
            AttributeId = attributeId;
        }

        public string Prefix { get; }
        public string Index { get; }
        public string ArticleName { get; }
        public int? CategoryId { get; }
        public int? AttributeId { get; }
    }
}
