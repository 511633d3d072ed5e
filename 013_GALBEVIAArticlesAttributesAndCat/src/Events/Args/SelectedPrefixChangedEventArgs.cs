using System;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args
{
    /// <summary>
    /// Wybrany prefiks.
    /// </summary>
    public class SelectedPrefixChangedEventArgs : EventArgs
    {
    }
}
