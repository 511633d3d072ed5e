using System;
using System.Linq;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Integrations.BaseLinker.DB.DBO;
using GALBEVIA.Integrations.BaseLinker.DB.Interface;

namespace GALBEVIA.Integrations.BaseLinker.DB.Cmd
{
    /// <summary>
    /// Reads the distributor's Motonet and FIKS numbers, and the stored HTML and number of a sale
    /// document.
    /// </summary>
    public class ExternalServicesDBCommands : IExternalServicesDBCommands
    {
        /// <summary>
        /// Returns null when the distributor's numbers are not stored.
        /// </summary>
        public BusinessPartnerDBO GetBusinessPartner()
        {
            string query = @"SELECT nr_motonet AS MotonetNumber, nr_fiks AS FiksNumber FROM dystrybutor";

            using (var connection = SVDBManager.OpenConnection())
            {
                return connection.Query<BusinessPartnerDBO>(query).FirstOrDefault();
            }
        }

        /// <summary>
        /// Throws when the document has no stored HTML, since there is nothing to convert.
        /// </summary>
        public string GetHtml(string documentId)
        {
            string query = @"SELECT html FROM dokument_html WHERE doksp_id = :documentId";

            using (var connection = SVDBManager.OpenConnection())
            {
                return connection.Query<string>(query, new { documentId = int.Parse(documentId) }).FirstOrDefault()
                    ?? throw new InvalidOperationException($"Dokument {documentId} nie ma zapisanego HTML");
            }
        }

        /// <summary>
        /// Returns null when there is no such sale document.
        /// </summary>
        public string GetDocumentNumber(string documentId)
        {
            string query = @"SELECT numer FROM dokument_sp WHERE doksp_id = :documentId";

            using (var connection = SVDBManager.OpenConnection())
            {
                return connection.Query<string>(query, new { documentId = int.Parse(documentId) }).FirstOrDefault();
            }
        }
    }
}
