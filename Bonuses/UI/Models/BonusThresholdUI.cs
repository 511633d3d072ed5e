using GALBEVIA.Bonuses.Common.Entities;

namespace GALBEVIA.Bonuses.UI.Models
{
    public class BonusThresholdUI : BonusThresholdBaseUI
    {
        /// <summary>
        /// The id starts at -1 until set, and a new threshold starts active.
        /// </summary>
        public int BonusThresholdId { get; set; } = -1;

        public bool IsActive { get; set; } = true;

        /// <summary>
        /// Matches by id only, so two thresholds still at -1 are equal; this overload applies only
        /// where it is called directly.
        /// </summary>
        public bool Equals(BonusThresholdUI obj)
        {
            return BonusThresholdId == obj.BonusThresholdId;
        }
    }
}
