/*
 * Forwards each call unchanged to a single ZWBonusInvoices instance created in the constructor, so
 * generation, listing and removal all go through the same repository object and the service holds
 * no other state.
 */
using System.Collections.Generic;
using SelroTro.Zwrotnica;
using GALBEVIA.Bonuses.Common.Entities;
using GALBEVIA.Bonuses.Common.QueryResults;

namespace GALBEVIA.Bonuses.Services.Services
{
    /// <summary>
    /// Thin wrapper over ZWBonusInvoices that exposes generation, listing and deletion of rebate
    /// invoices for given contractors.
    /// </summary>
    public class BonusInvoiceService
    {
        private readonly ZWBonusInvoices _bonusesInvoicesRepository;

        public BonusInvoiceService()
        {
            // Each service object builds its own repository rather than receiving one, so separate
            // instances do not share it.
            _bonusesInvoicesRepository = new ZWBonusInvoices();
        }

        public GenerateBonusInvoicesResult GenerateBonusInvoices(ContractorWithBonusesThresholds[] contractors, bool shapingThePriceModule)
        {
            // The last argument is fixed to true here, so callers of this method cannot choose it.
            return _bonusesInvoicesRepository.GenerateBonusInvoices(contractors, shapingThePriceModule, true);
        }

        public IEnumerable<BonusInvoice> GetBonusInvoices(ContractorWithBonusesThresholds[] contractorsMapped)
        {
            return _bonusesInvoicesRepository.GetBonusInvoices(contractorsMapped);
        }

        public bool RemoveBonusInvoices(BonusInvoice[] bonusInvoices)
        {
            return _bonusesInvoicesRepository.DeleteBonusInvoice(bonusInvoices);
        }
    }
}
