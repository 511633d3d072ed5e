using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers
{
    /// <summary>
    /// Делегат для обробки події вибору ознаки
    /// </summary>
    /// <param name="sender">Об'єкт-ініціатор події</param>
    /// <param name="e">Аргументи події вибору ознаки</param>
    public delegate void AttributeChoosedEventHandler(object sender,
                                                      AttributeChoosedEventArgs e);
}
