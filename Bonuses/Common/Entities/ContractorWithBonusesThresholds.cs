/*
 * A contractor together with its array of bonus thresholds.
 */
namespace GALBEVIA.Bonuses.Common.Entities
{
    public class ContractorWithBonusesThresholds : ContractorBase
    {
        public BonusThreshold[] BonusThresholds { get; set; }
    }
}
