/*
 * Describes a contractor by id and name and, in the derived class, adds the list of bonus
 * thresholds passed to the settlement service; equality goes by id only.
 */
using System.Collections.Generic;

namespace GALBEVIA.Bonuses.UI.Models
{
    public class ContractorBaseUI
    {
        public int ContractorId { get; set; }

        public string ContractorName { get; set; }
    }

    public class ContractorWithBonusesThresholdsUI : ContractorBaseUI
    {
        public List<BonusThresholdUI> BonusThresholds { get; set; }

        public ContractorWithBonusesThresholdsUI()
        {
            // The threshold list starts empty, never null.
            BonusThresholds = new List<BonusThresholdUI>();
        }

        public override string ToString()
        {
            return ContractorName;
        }

        /// <summary>
        /// Only ContractorId is compared, so two objects with the same id but different names or
        /// thresholds are equal.
        /// </summary>
        public bool Equals(ContractorWithBonusesThresholdsUI obj)
        {
            return ContractorId == obj.ContractorId;
        }
    }
}
