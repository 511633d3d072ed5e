// Stand-in for the ERP's miscellaneous settings (SelroTro.MotoDB.SVInne): reads them from the
// konfiguracja table.
using System.Linq;
using Dapper;

namespace SelroTro.MotoDB
{
    public class SVInne
    {
        /// <summary>How documents are worked out: "N" from net, "G" from gross (null when not set).</summary>
        public string GetDocumentConversionMethod()
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<string>("select wartosc from konfiguracja where klucz = 'przeliczanie_dok'").FirstOrDefault();
        }
    }
}
