// Stand-in for the ERP's error log (SelroTro.MotoDB.SVLog): stores the error in the log table.
using System;
using Dapper;

namespace SelroTro.MotoDB
{
    public class SVLog
    {
        public void ZapiszBlad(string source, string message, Exception ex)
        {
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute("insert into mbiz.sv_log (zrodlo, opis, wyjatek) values (:source, :message, :exception)",
                    new { source, message, exception = ex?.ToString() });
        }
    }
}
