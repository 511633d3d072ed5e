namespace GALBEVIA.Enova.Repository.RabbitModels
{
    /// <summary>A contractor on the Kontrahenci queue: its FIKS and the callback that returns it.</summary>
    public class ContractorData
    {
        public string Fiks { get; set; }
        public string Url { get; set; }
    }

    /// <summary>A document on the Dokumenty queue: its id, type and the callback that returns it.</summary>
    public class WarehouseDocumentData
    {
        public int DokumentId { get; set; }
        public string TypDokumentu { get; set; }
        public string Url { get; set; }
    }

    /// <summary>A settlement on the Zaplaty queue: its address in the eNova REST API and the invoice.</summary>
    public class PaymentData
    {
        public string Url { get; set; }
        public string InvoiceNumber { get; set; }
    }
}
