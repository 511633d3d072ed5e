/*
 * Returns warehouses split by source, one method for each StoreType other than Undefined, each as
 * a sequence of Warehouse.
 */
using System.Collections.Generic;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;

namespace GALBEVIA.Integrations.BaseLinker.Common.Interface
{
    public interface IBaseLinker_Warehouses
    {
        IEnumerable<Warehouse> GetAlternativeProvidersWarehouses();
        IEnumerable<Warehouse> GetLocalWarehouses();
        IEnumerable<Warehouse> GetMotoProfilWarehouses();
    }
}
