// Stand-in for the ERP's receivables (SelroTro.MotoDB.SVWierzytelnosc): records an eNova
// settlement as a payment (splata) of the debt (wierzytelnosc) of the sale document it names.
using System;
using System.Linq;
using Dapper;
using GALBEVIA.Enova.Repository.Models;
using SelroTro.ObiektyDanych;

namespace SelroTro.MotoDB
{
    public class SVWierzytelnosc
    {
        public void UpdatePaymentEnova(EnovaPayment payment)
        {
            using (var conn = SVDBManager.OpenConnection())
            {
                var debt = conn.Query("select w.wierz_id, w.wartosc - w.zaplacono as reszta, coalesce(d.nr_sposobu_platnosci, 0) as sposob " +
                    "from wierzytelnosc w join dokument_sp d on d.doksp_id = w.doksp_id where d.numer = :DocumentSymbol", payment).FirstOrDefault();
                if (debt == null)
                    throw new Exception($"Nie znaleziono należności dokumentu {payment.DocumentSymbol}");
                new CLSplata(payment.Amount, 'N', payment.PaymentDate).ZapiszSplate(debt.wierz_id, 1m, payment.Amount >= debt.reszta, debt.sposob);
            }
        }
    }
}
