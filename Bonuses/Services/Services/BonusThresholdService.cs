/*
 * Manages a contractor's bonus thresholds through a ZWBonusInvoices instance. It creates and
 * updates thresholds along with their prefix and discount-group links, removes them one at a time
 * or per contractor, toggles their activity and passes lookups through. Every create, update and
 * removal path on an existing threshold first asks how many bonus invoices reference it, and it
 * refuses, returning false, when that count is above zero. Updates are applied as differences: the
 * threshold row is overwritten, then only the prefixes and discount groups that differ between the
 * old and new versions are removed or added.
 */
using System.Linq;
using SelroTro.Zwrotnica;
using GALBEVIA.Bonuses.Common.Comparers;
using GALBEVIA.Bonuses.Common.Entities;

namespace GALBEVIA.Bonuses.Services.Services
{
    public class BonusThresholdService
    {
        private readonly ZWBonusInvoices _bonusesInvoicesRepository;
        private readonly BonusInvoiceService _bonusInvoicesService;

        /// <summary>
        /// Each instance of this service builds its own ZWBonusInvoices and BonusInvoiceService
        /// rather than receiving them.
        /// </summary>
        public BonusThresholdService()
        {
            _bonusesInvoicesRepository = new ZWBonusInvoices();
            _bonusInvoicesService = new BonusInvoiceService();
        }

        /// <summary>
        /// Creates new threshold if it doesn't exist or updates an existing one; returns false, with
        /// nothing changed, for an existing threshold that has rebate invoices
        /// </summary>
        public bool CreateOrUpdateBonusThreshold(BonusThreshold existingBonusThreshold, BonusThreshold newBonusThreshold, int contrahentId)
        {
            if (existingBonusThreshold == null)
            {
                var newBonusTresholdId = _bonusesInvoicesRepository.CreateBonusThreshold(newBonusThreshold, contrahentId);
                // Writes the generated id back onto the caller's object, so the link calls below
                // and the caller both use the stored id.
                newBonusThreshold.BonusThresholdId = newBonusTresholdId;
                var newPrefixes = newBonusThreshold.Prefixes.Select(p => p.PrefixName).ToArray();
                _bonusesInvoicesRepository.AddPrefixes(newBonusTresholdId, newPrefixes);
                var newBonusThresholdDiscountGroups = newBonusThreshold.DiscountGroups.Select(p => p.DiscountGroupId).ToArray();
                _bonusesInvoicesRepository.AddDiscountGroups(newBonusTresholdId, newBonusThresholdDiscountGroups);
            }
            else
            {
                if (_bonusesInvoicesRepository.CountBonusInvoicesForTreshold(existingBonusThreshold.BonusThresholdId) > 0)
                {
                    return false;
                }

                var prefixComparer = new PrefixComparer();
                var discountGroupComparer = new DiscountGroupComparer();

                // Copies the stored id onto the incoming object, so the row update and every link
                // change below target the existing threshold rather than whatever id the caller
                // supplied.
                newBonusThreshold.BonusThresholdId = existingBonusThreshold.BonusThresholdId;
                _bonusesInvoicesRepository.UpdateBonusThreshold(newBonusThreshold, contrahentId);

                // Set difference judged by PrefixComparer: existing {A, B} and new {B, C} give A
                // to remove and C to assign, leaving B untouched. Except also drops duplicates
                // within its first sequence.
                var prefixesToRemove = existingBonusThreshold.Prefixes.Except(newBonusThreshold.Prefixes, prefixComparer).ToArray();
                var prefixesToAssign = newBonusThreshold.Prefixes.Except(existingBonusThreshold.Prefixes, prefixComparer).ToArray();
                // The bool results of RemovePrefixes and RemoveDiscountGroups are ignored here;
                // each repeats the invoice check already passed above.
                RemovePrefixes(newBonusThreshold.BonusThresholdId, prefixesToRemove);
                AddPrefixes(newBonusThreshold.BonusThresholdId, prefixesToAssign);

                var discountGroupsToRemove = existingBonusThreshold.DiscountGroups.Except(newBonusThreshold.DiscountGroups, discountGroupComparer).ToArray();
                var discountGroupsToAssign = newBonusThreshold.DiscountGroups.Except(existingBonusThreshold.DiscountGroups, discountGroupComparer).ToArray();
                RemoveDiscountGroups(newBonusThreshold.BonusThresholdId, discountGroupsToRemove);
                AddDiscountGroups(newBonusThreshold.BonusThresholdId, discountGroupsToAssign);
            }
            return true;
        }

        public bool RemoveContractor(ContractorWithBonusesThresholds contractor)
        {
            var result = true;

            // The &= operator does not short-circuit, so every threshold is attempted even after
            // one fails. For example, X without invoices and Y with invoices leave X removed, Y
            // kept and the result false. An empty list returns true.
            foreach (var bonusThreshold in contractor.BonusThresholds)
            {
                result &= RemoveBonusThreshold(bonusThreshold);
            }

            return result;
        }

        public bool RemoveBonusThreshold(BonusThreshold bonusThreshold)
        {
            var bonusInvoicesForThreshold = _bonusesInvoicesRepository.CountBonusInvoicesForTreshold(bonusThreshold.BonusThresholdId);
            if (bonusInvoicesForThreshold > 0)
            {
                return false;
            }

            // Links are cleared before the threshold itself is removed; the helpers repeat the
            // invoice check, and their return values are not used.
            RemovePrefixes(bonusThreshold.BonusThresholdId, bonusThreshold.Prefixes);
            RemoveDiscountGroups(bonusThreshold.BonusThresholdId, bonusThreshold.DiscountGroups);

            _bonusesInvoicesRepository.RemoveBonusThreshold(bonusThreshold);
            return true;
        }

        /// <summary>
        /// Only the names reach the repository. Unlike RemovePrefixes, adding has no invoice guard,
        /// so callers must check first, as CreateOrUpdateBonusThreshold does.
        /// </summary>
        private void AddPrefixes(int bonusThresholdId, Prefix[] prefixes)
        {
            var newPrefixes = prefixes.Select(p => p.PrefixName).ToArray();
            _bonusesInvoicesRepository.AddPrefixes(bonusThresholdId, newPrefixes);
        }

        public bool RemovePrefixes(int bonusThresholdId, Prefix[] prefixes)
        {
            // Public callers get the same guard: no link is removed from a threshold that already
            // has bonus invoices.
            var bonusInvoicesForThreshold = _bonusesInvoicesRepository.CountBonusInvoicesForTreshold(bonusThresholdId);
            if (bonusInvoicesForThreshold > 0)
            {
                return false;
            }

            var prefixesToRemove = prefixes.Select(p => p.PrefixName).ToArray();
            _bonusesInvoicesRepository.RemovePrefixes(bonusThresholdId, prefixesToRemove);
            return true;
        }

        private void AddDiscountGroups(int bonusThresholdId, DiscountGroup[] discountGroups)
        {
            var discountGroupsIds = discountGroups.Select(p => p.DiscountGroupId).ToArray();
            _bonusesInvoicesRepository.AddDiscountGroups(bonusThresholdId, discountGroupsIds);
        }

        public bool RemoveDiscountGroups(int bonusThresholdId, DiscountGroup[] discountGroups)
        {
            var bonusInvoicesForThreshold = _bonusesInvoicesRepository.CountBonusInvoicesForTreshold(bonusThresholdId);
            if (bonusInvoicesForThreshold > 0)
            {
                return false;
            }

            var discountGroupsIds = discountGroups.Select(p => p.DiscountGroupId).ToArray();
            _bonusesInvoicesRepository.RemoveDiscountGroups(bonusThresholdId, discountGroupsIds);
            return true;
        }

        public ContractorWithBonusesThresholds[] GetAllContractorsWithBonusThresholdsAssigned()
        {
            return _bonusesInvoicesRepository.GetContractorsWithBonusThresholdsAssigned();
        }

        public DiscountGroup[] GetDiscountGroups()
        {
            return _bonusesInvoicesRepository.GetDiscountGroups();
        }

        public void SetBonusThresholdActivity(BonusThreshold bonusThreshold, bool setToActive, int contractorId)
        {
            // Mutates the caller's object before saving. Unlike create, update and removal, this
            // performs no invoice count check, so thresholds that already have invoices can still
            // be activated or deactivated.
            bonusThreshold.IsActive = setToActive;
            _bonusesInvoicesRepository.UpdateBonusThreshold(bonusThreshold, contractorId);
        }

        /// <summary>
        /// Exposes the same count every guard in this class uses, letting callers predict whether a
        /// change will be refused.
        /// </summary>
        public int GetBonusInvoicesCountForTreshold(int bonusTresholdId)
        {
            return _bonusesInvoicesRepository.CountBonusInvoicesForTreshold(bonusTresholdId);
        }
    }
}
