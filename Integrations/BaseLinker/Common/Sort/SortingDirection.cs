/*
 * None is 0, so a default SortingDirection applies no ordering; the Serializable attribute allows
 * the type to be serialized.
 */
using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.Sort
{
    [Serializable]
    public enum SortingDirection
    {
        // No sorting
        None,
        Ascending,
        Descending
    }
}
