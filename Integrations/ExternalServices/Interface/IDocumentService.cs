/*
 * Document operations: HTML-to-PDF conversion, PDF retrieval by id, and document number lookup.
 */
namespace GALBEVIA.Integrations.ExternalServices.Interface
{
    /// <summary>
    /// Interfejs do serwie
    /// </summary>
    public interface IDocumentService
    {
        byte[] ConvertHtmlToPDF(string html);

        byte[] GetPDFDocument(string documentId);

        string GetDocumentNumber(string documentId);
    }
}
