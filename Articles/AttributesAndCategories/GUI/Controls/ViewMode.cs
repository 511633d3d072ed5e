namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
    /// <summary>
    /// Спосіб відображення статей
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// Звичайний
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Режим вибору зі списку
        /// </summary>
        Choose,
    }
}
