/*
 * Static pass-through that fetches the contractors for the given document numbers through a new
 * ZWIntegrations on each call.
 */
using SelroTro.MotoCls.Models.Contractor;
using SelroTro.Zwrotnica;

namespace GALBEVIA.Integrations.BaseLinker.Services.Service
{
    public static class ContractorService
    {
        public static Contractor[] GetContractorsByDocumentNumbers(string[] documentNumbers)
        {
            var service = new ZWIntegrations();

            return service.GetContractorsByDocumentNumbers(documentNumbers);
        }
    }
}
