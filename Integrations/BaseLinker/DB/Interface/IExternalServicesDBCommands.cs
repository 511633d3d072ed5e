using GALBEVIA.Integrations.BaseLinker.DB.DBO;

namespace GALBEVIA.Integrations.BaseLinker.DB.Interface
{
    /// <summary>
    /// Database side of the external document service: this distributor's numbers and the stored
    /// documents it converts.
    /// </summary>
    public interface IExternalServicesDBCommands
    {
        BusinessPartnerDBO GetBusinessPartner();

        string GetHtml(string documentId);

        string GetDocumentNumber(string documentId);
    }
}
