/*
 * Turns a stored document into PDF bytes. The repository supplies the document's HTML by
 * identifier, and a document service built from the static external-services settings converts
 * that HTML. Because the constructor reads ExternalServicesConfig, its static setup, including the
 * database lookup, runs before the first PDFService is built.
 */
using GALBEVIA.Integrations.BaseLinker.DB.Cmd;
using GALBEVIA.Integrations.BaseLinker.Domain.Interfaces;
using GALBEVIA.Integrations.ExternalServices.Interface;
using GALBEVIA.Integrations.ExternalServices.Model;
using GALBEVIA.Integrations.ExternalServices.Service;

namespace GALBEVIA.Integrations.BaseLinker.Domain.Service
{
    public class PDFService : IPDFService
    {
        private DB.Interface.IExternalServicesDBCommands _repository;
        private IDocumentService _documentService;

        public PDFService()
        {
            _repository = new ExternalServicesDBCommands();

            // Dereferences BusinesPartner, so a null partner makes construction fail. The URL and
            // the numbers are captured once for this instance's lifetime.
            var config = new GALBEVIA.Integrations.ExternalServices.Model.ExternalServicesConfig(ExternalServicesConfig.ExternalServicesUrl, ExternalServicesConfig.BusinesPartner.MotonetNumber, ExternalServicesConfig.BusinesPartner.FiksNumber);
            _documentService = new DocumentService(config);
        }

        /// <summary>
        /// Not part of IPDFService, so callers need the concrete type.
        /// </summary>
        public string GetDocumentNumber(string documentId)
        {
            return _repository.GetDocumentNumber(documentId);
        }

        public byte[] GetPDFDocument(string documentId)
        {
            var htmlContent = _repository.GetHtml(documentId);
            return _documentService.ConvertHtmlToPDF(htmlContent);
        }
    }
}
