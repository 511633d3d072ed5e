/*
 * Holds the data of a bonus rule: a percentage, minimum and maximum amounts, a date range, a cycle
 * value, and its prefixes and discount groups.
 */
using System;

namespace GALBEVIA.Bonuses.Common.Entities
{
	public class BonusThresholdBase : ICloneable
	{
		public enum BonusThresholdCycleEnum
		{
			Once,
			Monthly,
			Quarterly,
			Annually
		}

		public string BonusThresholdName { get; set; }
		public double BonusPercentage { get; set; }
		public double BonusThresholdMinimumAmount { get; set; }
		public double BonusThresholdMaximumAmount { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public string BonusThresholdCycleValue { get; set; }
		public Prefix[] Prefixes { get; set; }
		public DiscountGroup[] DiscountGroups { get; set; }

		public double GetBonusPercentageForCalculation()
		{
			// Turns a whole percentage into a fraction, so 5 becomes 0.05.
			return BonusPercentage / 100;
		}

		public object Clone()
		{
			// This is a shallow copy, so the Prefixes and DiscountGroups arrays stay shared with
			// the original.
			return MemberwiseClone();
		}
	}
}
