// Stand-in for the ERP's receivables (SelroTro.MotoDB.SVWierzytelnosc): records an eNova
// settlement as a payment of the sale document it names (table wierzytelnosc_zaplata).
using System;
using Dapper;
using GALBEVIA.Enova.Repository.Models;

namespace SelroTro.MotoDB
{
    public class SVWierzytelnosc
    {
        public void UpdatePaymentEnova(EnovaPayment payment)
        {
            using (var conn = SVDBManager.OpenConnection())
            {
                int rows = conn.Execute("insert into mbiz.wierzytelnosc_zaplata (doksp_id, kwota, data_zaplaty) " +
                    "select doksp_id, :Amount, :PaymentDate from dokument_sp where numer = :DocumentSymbol", payment);
                if (rows == 0)
                    throw new Exception($"Nie znaleziono dokumentu {payment.DocumentSymbol}");
            }
        }
    }
}
