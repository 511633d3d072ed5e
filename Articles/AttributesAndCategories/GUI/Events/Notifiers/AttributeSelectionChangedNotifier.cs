/*
 * Static events let GUI parts that hold no reference to each other share attribute choices. Any
 * code calls a Notify method, which wraps the values in event arguments and raises the matching
 * event.
 */
using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers
{
    /// <summary>
    /// Rozsyła wybór atrybutów i wskazanie atrybutu do wszystkich słuchaczy; nadawca przechodzi bez zmian.
    /// </summary>
    public static class AttributeSelectionChangedNotifier
    {
        /// <summary>
        /// Being static, the event keeps each subscriber reachable until that subscriber
        /// unsubscribes.
        /// </summary>
        public static event AttributeSelectionChangedEventHandler Attribute_SelectionChanged;

        public static event AttributeChoosedEventHandler Attribute_Choosed;

        public static void NotifySelectionChanged(object sender, int[] attributesId)
        {
            // With no subscribers the null-conditional call does nothing.
            Attribute_SelectionChanged?.Invoke(sender, new SelectedAttributeChangedEventArgs(attributesId));
        }

        public static void NotifyAttributeChoosed(object sender, int attributeId)
        {
            Attribute_Choosed?.Invoke(sender, new AttributeChoosedEventArgs(attributeId));
        }
    }
}
