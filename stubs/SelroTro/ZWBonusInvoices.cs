// Stand-in for the ERP's gateway to the bonus module (SelroTro.Zwrotnica.ZWBonusInvoices): it only
// forwards to the bonus repositories of part 028.
using GALBEVIA.Bonuses.Common.Entities;
using GALBEVIA.Bonuses.Common.QueryResults;
using GALBEVIA.Bonuses.Repository.Repositories;

namespace SelroTro.Zwrotnica
{
    public class ZWBonusInvoices
    {
        private readonly BonusInvoiceRepository _invoices = new BonusInvoiceRepository();
        private readonly BonusThresholdRepository _thresholds = new BonusThresholdRepository();

        public GenerateBonusInvoicesResult GenerateBonusInvoices(ContractorWithBonusesThresholds[] contractors, bool shapingThePriceModule, bool saveBonuses)
            => _invoices.GenerateBonusInvoices(contractors, shapingThePriceModule, saveBonuses);
        public BonusInvoice[] GetBonusInvoices(ContractorWithBonusesThresholds[] contractors) => _invoices.GetBonusInvoices(contractors);
        public bool DeleteBonusInvoice(BonusInvoice[] bonusInvoices) => _invoices.DeleteBonusInvoice(bonusInvoices);
        public int CountBonusInvoicesForTreshold(int bonusThresholdId) => _invoices.CountBonusInvoicesForThreshold(bonusThresholdId);

        public int CreateBonusThreshold(BonusThreshold bonusThreshold, int contractorId) => _thresholds.CreateBonusThreshold(bonusThreshold, contractorId);
        public void UpdateBonusThreshold(BonusThreshold bonusThreshold, int contractorId) => _thresholds.UpdateBonusThreshold(bonusThreshold, contractorId);
        public void RemoveBonusThreshold(BonusThreshold bonusThreshold) => _thresholds.RemoveBonusThreshold(bonusThreshold);
        public void AddPrefixes(int bonusThresholdId, string[] prefixes) => _thresholds.AddPrefixes(bonusThresholdId, prefixes);
        public void RemovePrefixes(int bonusThresholdId, string[] prefixes) => _thresholds.RemovePrefixes(bonusThresholdId, prefixes);
        public void AddDiscountGroups(int bonusThresholdId, int[] discountGroupsIds) => _thresholds.AddDiscountGroups(bonusThresholdId, discountGroupsIds);
        public void RemoveDiscountGroups(int bonusThresholdId, int[] discountGroupsIds) => _thresholds.RemoveDiscountGroups(bonusThresholdId, discountGroupsIds);
        public ContractorWithBonusesThresholds[] GetContractorsWithBonusThresholdsAssigned() => _thresholds.GetContractorsWithBonusThresholdsAssigned();
        public DiscountGroup[] GetDiscountGroups() => _thresholds.GetDiscountGroups();
    }
}
