using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers
{
    /// <summary>
    /// Делегат для обробки події зміни вибраної категорії
    /// </summary>
    /// <param name="sender">Об'єкт-ініціатор події</param>
    /// <param name="e">Аргументи події зміни вибраної категорії</param>
    public delegate void CategorySelectionChangedEventHandler(object sender,
                                                              SelectedCategoryChangedEventArgs e);
}
