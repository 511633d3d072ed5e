/*
 * Undefined is 0, so an unset StoreType maps to an empty label in Warehouse.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Enums
{
    public enum StoreType
    {
        Undefined = 0,
        Local,
        MotoProfil,
        AlternativeProvider
    }
}
