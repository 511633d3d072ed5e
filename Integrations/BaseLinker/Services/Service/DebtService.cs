/*
 * Links marketplace order payments to local receivables records. GetDebtInfo parses a
 * pipe-delimited settlement string into a Debt. CheckAndUpdateDebt uses such a Debt to record the
 * order's payment against the receivable found by the order's document name. The other methods
 * look up document ids, list payment methods and change a document's payment method. No state is
 * kept between calls.
 */
using SelroTro.ObiektyDanych;
using SelroTro.Zwrotnica;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using System;
using System.Collections.Generic;
using System.Data;

namespace GALBEVIA.Integrations.BaseLinker.Services.Service
{
    public class DebtService
    {
        public GALBEVIA.Integrations.BaseLinker.Common.Entities.Debt GetDebtInfo(int dokspid)
        {
            var service = new ZWWierzytelnosc();

            // Expects at least five '|' fields, in this order: deadline, settlement date, paid
            // flag, paid value, total value; fewer fields throw on indexing. Example: a string
            // ending in "|T|100|250" gives IsPaid true, PaidValue 100 and Value 250.
            string[] info = service.ZwrocInformacjeRozliczenie(dokspid).Split('|');
            GALBEVIA.Integrations.BaseLinker.Common.Entities.Debt debt = new GALBEVIA.Integrations.BaseLinker.Common.Entities.Debt();

            decimal paid = decimal.Zero;
            decimal value = decimal.Zero;

            DateTime deadline, settlementDate;
            // TryParse leaves the default on failure, so an unreadable date becomes
            // DateTime.MinValue and an unreadable amount becomes zero. Parsing follows the current
            // culture.
            DateTime.TryParse(info[0], out deadline);
            debt.PaymentDeadline = deadline;

            DateTime.TryParse(info[1], out settlementDate);
            debt.PaymentDate = settlementDate;

            // Only an exact "T" counts as paid; "t" or any other text gives false.
            debt.IsPaid = (info[2] == "T" ? true : false);

            decimal.TryParse(info[3], out paid);
            debt.PaidValue = paid;

            decimal.TryParse(info[4], out value);
            debt.Value = value;

            return debt;
        }

        public int[] GetDocumentSpIdAndPaymentMethodNumber(string nameDoc)
        {
            var service = new ZWDokument();

            return service.PobierzIdDokumentuSprzedazyOrazNrSposobuPlatnosciPoNazwie(nameDoc);
        }

        public List<CLSposobPlatnosci> ZwrocListeSposobowPlatnosci()
        {
            var service = new ZWKontrahent();

            List<CLSposobPlatnosci> paymentList = new List<CLSposobPlatnosci>();

            // Each row of the table becomes one CLSposobPlatnosci; an empty table gives an empty
            // list.
            DataTable result = service.ZaladujSlownikSposobPlatnosci();
            foreach (DataRow sposobPlatnosci in result.Rows)
            {
                paymentList.Add(new CLSposobPlatnosci(sposobPlatnosci));
            }

            return paymentList;
        }

        public void CheckAndUpdateDebt(GALBEVIA.Integrations.BaseLinker.Common.Entities.Debt debt, BaseLinker.Common.Entities.Order order, int dokspid, int paymentMethodNumber)
        {
            var cLRozliczenia = new CLRozliczenia();

            // A payment is recorded only when the receivable for the document named in ExtraField1
            // is reported as "N"; for any other answer the method does nothing.
            if (CLRozliczenia.SprawdzCzySplacone(order.ExtraField1) == "N")
            {
                decimal paidValue = order.PaymentDone;
                var cLSplata = new CLSplata(paidValue, 'N', DateTime.Now);

                int id = (new ZWWierzytelnosc()).ZwrocWierzIdDlaDokumentu(order.ExtraField1);
                // Example: with Value 250, a PaymentDone of 250 or more saves the payment as paid,
                // while 200 saves it with isPaid false.
                bool isPaid = false;

                // Marked paid when the platform's payment is at least the debt's value.
                if (debt.Value <= paidValue)
                    isPaid = true;

                cLSplata.ZapiszSplate(id, Decimal.One, isPaid, paymentMethodNumber);
            }
        }

        public void UpdatePaymentMethodInDokSp(int dokspid, int paymentMethod)
        {
            var service = new ZWDokument();

            service.EdytujSposobPlatnosciWDokumentSp(dokspid,paymentMethod);
        }
    }
}
