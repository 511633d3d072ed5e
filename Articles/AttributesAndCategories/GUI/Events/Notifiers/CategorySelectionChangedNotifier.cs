using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers
{
    /// <summary>
    /// Rozsyła wybór kategorii do wszystkich słuchaczy; nadawca przechodzi bez zmian.
    /// </summary>
    public static class CategorySelectionChangedNotifier
    {
        public static event CategorySelectionChangedEventHandler Category_SelectionChanged;

        public static void NotifySelectionChanged(object sender, int categoryId)
        {
            Category_SelectionChanged?.Invoke(sender, new SelectedCategoryChangedEventArgs(categoryId));
        }
    }
}
