using System;
namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
    /// <summary>
    /// Режим відображення статей
    /// </summary>
    [Flags]
    public enum ArticleMode
    {
        /// <summary>
        /// Режим не задано
        /// </summary>
        NotSet = 0,

        /// <summary>
        /// Статті, не пов'язані з жодною ознакою
        /// </summary>
        NotLinked = 1,

        /// <summary>
        /// Статті, пов'язані з категорією
        /// </summary>
        LinkedToCategory = 2,

        /// <summary>
        /// Статті, пов'язані з ознакою
        /// </summary>
        LinkedToAttribute = 4,

        /// <summary>
        /// Усі статті
        /// </summary>
        AllArticles = 8
    }
}
