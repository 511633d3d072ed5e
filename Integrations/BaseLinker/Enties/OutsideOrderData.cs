/*
 * Plain settable data holder of two boolean flags and two integer ids, with no logic.
 */
namespace GALBEVIA.Integrations.BaseLinker.Enties
{
    public class OutsideOrderData
    {
        public bool CzyBaselinker { get; set; }

        public int KontrId { get; set; }

        public int FiliaId { get; set; }

        public bool CzyFiliaJestNadrzedna { get; set; }
    }
}
