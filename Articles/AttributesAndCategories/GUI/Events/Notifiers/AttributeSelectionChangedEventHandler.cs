using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers
{
    /// <summary>
    /// Делегат для обробки події зміни вибраної ознаки
    /// </summary>
    /// <param name="sender">Об'єкт-ініціатор події</param>
    /// <param name="e">Аргументи події зміни вибраної ознаки</param>
    public delegate void AttributeSelectionChangedEventHandler(object sender,
                                                               SelectedAttributeChangedEventArgs e);
}
