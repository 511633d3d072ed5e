/*
 * Holds the Motonet and Fiks numbers that BusinessPartner and Partner inherit from the abstract
 * base. BusinessPartner adds nothing of its own and is filled by AutoMapper from its database
 * record.
 */
namespace GALBEVIA.Integrations.BaseLinker.Domain.Models
{
    public abstract class MotonetFiksBase
    {
        #region properties
        public virtual string MotonetNumber { get; set; }
        public virtual string FiksNumber { get; set; }
        #endregion

        #region constructor
        public MotonetFiksBase()
        {
        }
        /// <summary>
        /// Sets both numbers in one step for callers that already have them.
        /// </summary>
        public MotonetFiksBase(string motonetPH, string fiksPH)
        {
            this.MotonetNumber = motonetPH;
            this.FiksNumber = fiksPH;
        }
        #endregion
    }
    public class BusinessPartner : MotonetFiksBase
    {
        #region constructors
        public BusinessPartner()
        {

        }

        #endregion
    }
}
