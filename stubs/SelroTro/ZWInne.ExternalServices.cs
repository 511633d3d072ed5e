// Stand-in for the ERP's gateway (SelroTro.Zwrotnica.ZWInne), the members the external document
// service client (part 029) calls: they forward to part 026's ExternalServicesDBCommands and the
// global settings.
using GALBEVIA.Integrations.BaseLinker.DB.Cmd;
using SelroTro.ObiektyDanych;

namespace SelroTro.Zwrotnica
{
    public partial class ZWInne
    {
        /// <summary>[0] FIKS number, [1] Motonet number, [2] address of the document service.</summary>
        public string[] ReturnEksternalServicesConfig()
        {
            var partner = new ExternalServicesDBCommands().GetBusinessPartner();
            return new[] { partner?.FiksNumber, partner?.MotonetNumber, CLConfig.OdczytajWartoscGlobal("external_services_address") };
        }

        public string GetHtml(string documentId) => new ExternalServicesDBCommands().GetHtml(documentId);

        public string GetDocumentNumber(string documentId) => new ExternalServicesDBCommands().GetDocumentNumber(documentId);
    }
}
