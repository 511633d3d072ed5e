/*
 * A stored bonus threshold, with id defaulting to -1 and active defaulting to true.
 */
namespace GALBEVIA.Bonuses.Common.Entities
{
	public class BonusThreshold : BonusThresholdBase
	{
		public int BonusThresholdId { get; set; } = -1;

		public bool IsActive { get; set; } = true;
	}
}
