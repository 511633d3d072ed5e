/*
 * Event data carrying the id of the attribute picked in selection mode; the id is fixed at
 * construction and read-only.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args
{
    /// <summary>
    /// Atrybut wskazany w trybie wyboru.
    /// </summary>
    public class AttributeChoosedEventArgs : EventArgs
    {
        public AttributeChoosedEventArgs(int attributeId)
        {
            AttributeId = attributeId;
        }

        public int AttributeId { get; }
    }
}
