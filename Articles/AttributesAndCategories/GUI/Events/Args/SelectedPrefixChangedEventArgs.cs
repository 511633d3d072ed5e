/*
 * Carries the chosen prefix text in an event. It is stored as passed, with no check for null or
 * empty.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args
{
    /// <summary>
    /// Wybrany prefiks.
    /// </summary>
    public class SelectedPrefixChangedEventArgs : EventArgs
    {
        public SelectedPrefixChangedEventArgs(string prefix)
        {
            Prefix = prefix;
        }

        public string Prefix { get; }
    }
}
