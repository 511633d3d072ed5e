/*
 * Partner carries only the Motonet and Fiks numbers inherited from its base.
 */
namespace GALBEVIA.Integrations.BaseLinker.Domain.Models
{
    public class Partner : MotonetFiksBase
    {
        #region constructor
        public Partner()
        {
        }
        #endregion
    }
}
