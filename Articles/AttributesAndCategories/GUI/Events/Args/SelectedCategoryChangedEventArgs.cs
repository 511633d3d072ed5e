/*
 * Carries one chosen category id in an event. The id is a plain int, so this event always names a
 * category.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args
{
    /// <summary>
    /// Wybrana kategoria.
    /// </summary>
    public class SelectedCategoryChangedEventArgs : EventArgs
    {
        public SelectedCategoryChangedEventArgs(int categoryId)
        {
            CategoryId = categoryId;
        }

        public int CategoryId { get; }
    }
}
