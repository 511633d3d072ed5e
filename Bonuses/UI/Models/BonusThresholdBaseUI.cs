/*
 * Holds the editable data of a bonus threshold and converts its cycle between four display labels
 * and BonusThresholdCycleEnum in both directions. CyclePossibilities lists those labels in the
 * same order as the cases below, so any label taken from it converts back without error. Clone is
 * shallow: the copy shares the Prefixes and DiscountGroups lists with the original.
 */
using System;
using System.Collections.Generic;
using GALBEVIA.Bonuses.Common.Entities;

namespace GALBEVIA.Bonuses.UI.Models
{
    public class BonusThresholdBaseUI : ICloneable
    {
        private const string ONCE = "Jednorazowo";
        private const string MONTHLY = "Miesięcznie";
        private const string QUARTERLY = "Kwartalnie";
        private const string ANNUALLY = "Rocznie";

        /// <summary>
        /// Holds the same four constants the two conversion methods use, so a label from this array
        /// always matches one of their cases.
        /// </summary>
        public static readonly string[] CyclePossibilities = {ONCE, MONTHLY, QUARTERLY, ANNUALLY};

        public BonusThresholdBaseUI()
        {
            // Both lists start empty, so a new instance never holds null collections.
            Prefixes = new List<PrefixUI>();
            DiscountGroups = new List<DiscountGroupUI>();
        }

        public string BonusThresholdName { get; set; }

        public double BonusPercentage { get; set; }

        public double BonusThresholdMinimumAmount { get; set; }

        public double BonusThresholdMaximumAmount { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public BonusThresholdBase.BonusThresholdCycleEnum BonusThresholdCycleValue { get; set; }

        public List<PrefixUI> Prefixes { get; set; }

        public List<DiscountGroupUI> DiscountGroups { get; set; }

        public void SetBonusThresholdCycleValue(string bonusThresholdCycle)
        {
            // Matching is exact and case-sensitive; any other text, including null, throws.
            switch (bonusThresholdCycle)
            {
                case ONCE:
                    BonusThresholdCycleValue = BonusThresholdBase.BonusThresholdCycleEnum.Once;
                    break;
                case MONTHLY:
                    BonusThresholdCycleValue = BonusThresholdBase.BonusThresholdCycleEnum.Monthly;
                    break;
                case QUARTERLY:
                    BonusThresholdCycleValue = BonusThresholdBase.BonusThresholdCycleEnum.Quarterly;
                    break;
                case ANNUALLY:
                    BonusThresholdCycleValue = BonusThresholdBase.BonusThresholdCycleEnum.Annually;
                    break;
                default:
                    throw new Exception("Given bonus threshold cycle does not exist");
            }
        }

        public string GetBonusThresholdViewValue()
        {
            // This is the inverse of SetBonusThresholdCycleValue; an enum value outside the four
            // handled cases throws.
            switch (BonusThresholdCycleValue)
            {
                case BonusThresholdBase.BonusThresholdCycleEnum.Once:
                    return ONCE;
                case BonusThresholdBase.BonusThresholdCycleEnum.Monthly:
                    return MONTHLY;
                case BonusThresholdBase.BonusThresholdCycleEnum.Quarterly:
                    return QUARTERLY;
                case BonusThresholdBase.BonusThresholdCycleEnum.Annually:
                    return ANNUALLY;
                default:
                    throw new Exception("Given bonus threshold cycle does not exist");
            }
        }

        public override string ToString()
        {
            return BonusThresholdName;
        }

        public object Clone()
        {
            // MemberwiseClone copies the references, so adding to the clone's Prefixes also
            // changes the original's list.
            return MemberwiseClone();
        }
    }
}
