using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers
{
    /// <summary>
    /// Делегат для обробки події зміни вибраного префікса
    /// </summary>
    /// <param name="sender">Об'єкт-ініціатор події</param>
    /// <param name="e">Аргументи події зміни вибраного префікса</param>
    public delegate void PrefixSelectionChangedEventHandler(object sender,
                                                            SelectedPrefixChangedEventArgs e);
}
