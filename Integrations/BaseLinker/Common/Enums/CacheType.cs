/*
 * Two cache forms; DataTable is 0 and therefore the default.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Enums
{
    public enum CacheType
    {
        DataTable,
        Object
    }
}
