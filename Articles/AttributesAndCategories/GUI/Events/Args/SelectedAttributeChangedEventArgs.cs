/*
 * Carries the ids of the chosen attributes in an event.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args
{
    /// <summary>
    /// Wybrane atrybuty.
    /// </summary>
    public class SelectedAttributeChangedEventArgs : EventArgs
    {
        public SelectedAttributeChangedEventArgs(int[] attributesId)
        {
            // The array is kept as given, not copied, so the sender's later changes to it show
            // through.
            AttribuutesId = attributesId;
        }

        public int[] AttribuutesId { get; }
    }
}
