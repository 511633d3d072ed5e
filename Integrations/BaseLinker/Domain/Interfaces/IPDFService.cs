/*
 * Contract for getting a document's PDF bytes from its identifier.
 */
namespace GALBEVIA.Integrations.BaseLinker.Domain.Interfaces
{
    public interface IPDFService
    {
        byte[] GetPDFDocument(string documentId);
    }
}
