/*
 * Builds FA(3) invoice XML from seeded sale documents through KSeFFactory and checks it element by
 * element. The constructor clears the 91001–91099 id range and re-inserts VAT rates, a branch,
 * buyers, documents and rows. Each test passes a document id to UtworzFakture or UtworzKorekte,
 * and hands the result to SaveInvoiceXMLToDataBase, which returns the XML text and stores it in
 * ksef_xml. When a buyer fails validation, UtworzFakture writes a message to the console and
 * returns null.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dapper;
using GALBEVIA.KSeF.Client;
using SelroTro.MotoDB;
using Xunit;

namespace GALBEVIA.Tests.KSeF
{
    /// <summary>
    /// FA(3) XML of sale documents put into the database here: an EUR invoice (23% and 8%, 5%
    /// discount), its correction, a buyer without NIP, a receipt invoice and a buyer the register
    /// does not confirm.
    /// </summary>
    public class KSeFFactoryTests
    {
        /// <summary>
        /// Every element of the FA(3) document lives in this namespace, so a lookup without it
        /// finds nothing.
        /// </summary>
        static readonly XNamespace Ns = "http://crd.gov.pl/wzor/2025/06/25/13775/";

        public KSeFFactoryTests()
        {
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute(@"
delete from mbiz.pozycja where poz_id between 91001 and 91099;
delete from mbiz.dokument_sp where doksp_id between 91001 and 91099;
delete from mbiz.kontrahent where kontr_id between 91001 and 91099;
delete from mbiz.filia where filia_id = 91001;
delete from mbiz.s_stawka_vat where nr_stawki_vat in (91001, 91002);
delete from mbiz.ksef_xml where numer like 'T12 %';
insert into mbiz.s_stawka_vat values (91001, 23), (91002, 8);
insert into mbiz.filia values (91001, 'Hurtownia T12', '526-000-12-46', 'Przemysłowa', '7', 'Poznań', '61001', null, null, 'PL12 1020');
insert into mbiz.kontrahent (kontr_id, nazwa, nip, ulica, nr_domu, nr_lokalu, miejscowosc, kod_pocztowy, aktywny) values
  (91001, 'Serwis T12', 'PL 779-100-20-30', 'Długa', '12', '3', 'Gdańsk', '80950', true),
  (91002, 'Osoba T12', null, 'Polna', '1', null, 'Wólka', '05-800', true),
  (91003, 'Sklep T12', '779-100-20-31', 'Krótka', '5', null, 'Opole', '45', false),
  (91004, 'Hurt T12', '779-100-20-32', 'Aleja 3 Maja', '3', null, 'Opole', '45-001', false);
insert into mbiz.dokument_sp (doksp_id, numer, rodzaj, data_wystawienia, data_sprzedazy, termin_platnosci, miejsce_wystawienia, filia_id, kontr_id, waluta, kurs, skonto, doksp_id_pow, nr_ksef) values
  (91001, 'T12 FA 1', 'F', '2026-11-20 10:15', '2026-11-18', '2026-12-04', 'Poznań', 91001, 91001, 'EUR', 4.25, 5, null, null),
  (91002, 'T12 KOR 1', 'K', '2026-12-02 09:00', '2026-11-18', '2026-12-16', 'Poznań', 91001, 91001, 'EUR', 4.25, 5, 91001, null),
  (91003, 'T12 FA 2', 'F', '2026-11-21 10:00', '2026-11-21', '2026-12-05', 'Poznań', 91001, 91002, 'PLN', 1, 0, null, null),
  (91004, 'T12 FA 3', 'F', '2026-11-21 10:00', '2026-11-21', '2026-12-05', 'Poznań', 91001, 91003, 'PLN', 1, 0, null, null),
  (91005, 'T12 FVO 1', 'F', '2026-11-22 10:00', '2026-11-22', '2026-12-06', 'Poznań', 91001, 91001, 'PLN', 1, 0, 91006, null),
  (91006, 'T12 PAR 1', 'P', '2026-11-22 09:00', '2026-11-22', '2026-11-22', 'Poznań', 91001, 91001, 'PLN', 1, 0, null, null),
  (91007, 'T12 FA 4', 'F', '2026-11-23 10:00', '2026-11-23', '2026-12-07', 'Poznań', 91001, 91004, 'PLN', 1, 0, null, null);
insert into mbiz.pozycja (poz_id, doksp_id, lp, poz_id_pow, indeks, nazwa, jm, gtu, ilosc, cena, nr_stawki_vat) values
  (91001, 91001, 1, null, 'KL-100', 'Klocki', 'kpl', 'GTU_07', 4, 25.99, 91001),
  (91002, 91001, 2, null, 'FO-200', 'Filtr', 'szt', null, 10, 7.35, 91001),
  (91003, 91001, 3, null, 'KS-300', 'Katalog', 'szt', null, 2, 12.50, 91002),
  (91004, 91002, 1, 91001, 'KL-100', 'Klocki', 'kpl', 'GTU_07', 3, 25.99, 91001),
  (91005, 91002, 2, 91003, 'KS-300', 'Katalog', 'szt', null, 2, 11.00, 91002),
  (91006, 91003, 1, null, 'FO-200', 'Filtr', 'szt', null, 1, 30.00, 91001),
  (91007, 91004, 1, null, 'FO-200', 'Filtr', 'szt', null, 1, 30.00, 91001),
  (91008, 91006, 1, null, 'FO-200', 'Filtr', 'szt', null, 2, 10.00, 91001),
  (91009, 91005, 1, 91008, 'FO-200', 'Filtr', 'szt', null, 2, 10.00, 91001),
  (91010, 91007, 1, null, 'FO-200', 'Filtr', 'szt', null, 1, 30.00, 91001);");
        }

        /// <summary>
        /// Parsing the returned string also checks that it is well-formed XML.
        /// </summary>
        static XElement Xml(KsefXml.Faktura faktura) => XElement.Parse(new KSeFFactory().SaveInvoiceXMLToDataBase(faktura));

        /// <summary>
        /// Casting a missing element to string gives null, so absent elements compare as null in
        /// the expected arrays.
        /// </summary>
        static string V(XElement e, string name) => (string)e.Element(Ns + name);

        /// <summary>
        /// One array per FaWiersz, holding values in the order of names, with null where a row
        /// lacks the element.
        /// </summary>
        static string[][] Rows(XElement fa, params string[] names) =>
            fa.Elements(Ns + "FaWiersz").Select(w => names.Select(n => V(w, n)).ToArray()).ToArray();

        [Fact]
        public void InvoiceCarriesItsNumberDatesPerRateTotalsAndRowsAndIsStored()
        {
            var fa = Xml(new KSeFFactory().UtworzFakture(91001, false)).Element(Ns + "Fa");

            // P_1 keeps only the date of the 10:15 issue time; P_6 is the sale date.
            Assert.Equal(new[] { "EUR", "2026-11-20", "T12 FA 1", "2026-11-18" }, new[] { V(fa, "KodWaluty"), V(fa, "P_1"), V(fa, "P_2"), V(fa, "P_6") });
            // 23%: 24.69 x 4 + 6.98 x 10 = 168.56, VAT 38.77 (164.77 PLN); 8%: 11.88 x 2 = 23.76, VAT 1.90 (8.08 PLN).
            Assert.Equal(new[] { "168.56", "38.77", "164.77", "23.76", "1.90", "8.08", "232.99", "4.25" },
                new[] { "P_13_1", "P_14_1", "P_14_1W", "P_13_2", "P_14_2", "P_14_2W", "P_15", "KursWalutyZ" }.Select(n => decimal.Parse(V(fa, n), System.Globalization.CultureInfo.InvariantCulture).ToString("0.00#", System.Globalization.CultureInfo.InvariantCulture)));
            // Unit prices carry the 5% discount: 25.99 x 0.95 = 24.6905 rounds to 24.69, and 24.69
            // x 4 = 98.76 in P_11. UU_ID is the poz_id, and only the first row has a GTU. Unlike
            // the totals, which were reparsed above, these values are compared exactly as written.
            Assert.Equal(new[]
            {
                new[] { "1", "91001", "24.69", "98.76", "23", "GTU_07" },
                new[] { "2", "91002", "6.98", "69.80", "23", null },
                new[] { "3", "91003", "11.88", "23.76", "8", null },
            }, Rows(fa, "NrWierszaFa", "UU_ID", "P_9A", "P_11", "P_12", "GTU"));
            // Equals P_15: 168.56 + 38.77 + 23.76 + 1.90 = 232.99.
            Assert.Equal("232.99", V(fa.Element(Ns + "Rozliczenie"), "DoRozliczenia"));
            // The constructor removes 'T12 %' rows from ksef_xml, so QuerySingle finds just this
            // stored copy.
            using (var conn = SVDBManager.OpenConnection())
                Assert.Contains("<P_2>T12 FA 1</P_2>", conn.QuerySingle<string>("select xml from ksef_xml where numer = 'T12 FA 1'"));
        }

        [Fact]
        public void CorrectionCarriesBeforeAndAfterRowsDifferencesAndTheCorrectedInvoice()
        {
            // The correction cuts KL-100 from 4 to 3 and the KS-300 price from 12.50 to 11.00;
            // FO-200 is unchanged.
            var fa = Xml(new KSeFFactory().UtworzKorekte(91002)).Element(Ns + "Fa");

            // 23%: 3 x 24.69 - 98.76 = -24.69, VAT -5.68. 8%: 11.00 x 0.95 x 2 = 20.90, and 20.90
            // - 23.76 = -2.86, VAT -0.23. Together these make -33.46.
            Assert.Equal(new[] { "KOR", "2", "-24.69", "-5.68", "-2.86", "-0.23", "-33.46" },
                new[] { "RodzajFaktury", "TypKorekty", "P_13_1", "P_14_1", "P_13_2", "P_14_2", "P_15" }.Select(n => V(fa, n)));
            // Each changed row appears twice: the invoice row marked StanPrzed with its original
            // poz_id, then the correction row with its own poz_id. The unchanged FO-200 row is
            // left out, and quantities have four decimals.
            Assert.Equal(new[]
            {
                new[] { "1", "91001", "4.0000", "98.76", "GTU_07", "1" },
                new[] { "2", "91004", "3.0000", "74.07", "GTU_07", null },
                new[] { "3", "91003", "2.0000", "23.76", null, "1" },
                new[] { "4", "91005", "2.0000", "20.90", null, null },
            }, Rows(fa, "NrWierszaFa", "UU_ID", "P_8B", "P_11", "GTU", "StanPrzed"));
            var korygowana = fa.Element(Ns + "DaneFaKorygowanej");
            // While the corrected invoice has no nr_ksef, NrKSeFN is "1" and NrKSeF is absent.
            Assert.Equal(new[] { "2026-11-20", "T12 FA 1", "1", null }, new[] { "DataWystFaKorygowanej", "NrFaKorygowanej", "NrKSeFN", "NrKSeF" }.Select(n => V(korygowana, n)));

            // Giving the original a KSeF number flips the flags, and the number is copied into
            // NrKSeFFaKorygowanej.
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute("update mbiz.dokument_sp set nr_ksef = '5260001246-20261120-ABC' where doksp_id = 91001");
            korygowana = Xml(new KSeFFactory().UtworzKorekte(91002)).Element(Ns + "Fa").Element(Ns + "DaneFaKorygowanej");
            Assert.Equal(new[] { "1", "5260001246-20261120-ABC", null }, new[] { "NrKSeF", "NrKSeFFaKorygowanej", "NrKSeFN" }.Select(n => V(korygowana, n)));
        }

        [Fact]
        public void ReceiptInvoiceTakesTheRowsOfTheLinkedDocumentAndPlnHasNoRate()
        {
            // Document 91005 points through doksp_id_pow to receipt 91006, so its row is the
            // receipt's 91008 and not its own 91009.
            var fa = Xml(new KSeFFactory().UtworzFakture(91005, true)).Element(Ns + "Fa");

            Assert.Equal(new[] { new[] { "91008", "20.00" } }, Rows(fa, "UU_ID", "P_11"));
            // No discount: 2 x 10.00 = 20.00 net, and 20.00 x 0.23 = 4.60 VAT. In PLN the
            // converted VAT and the exchange rate are left out.
            Assert.Equal(new[] { "T12 FVO 1", "20.00", "4.60", null, null }, new[] { "P_2", "P_13_1", "P_14_1", "P_14_1W", "KursWalutyZ" }.Select(n => V(fa, n)));
        }

        [Fact]
        public void BuyerWithoutNipOrWithBadPostalCodeEndsWithTheMessage()
        {
            // The factory reports rejection reasons on the console, so output is captured and
            // restored in finally, so that later tests write to the real console.
            var output = Console.Out;
            var messages = new StringWriter();
            Console.SetOut(messages);
            try
            {
                // Document 91003 belongs to buyer 91002, which has no NIP.
                Assert.Null(new KSeFFactory().UtworzFakture(91003, false));
                // Document 91004 belongs to buyer 91003, whose postal code is just "45".
                Assert.Null(new KSeFFactory().UtworzFakture(91004, false));
            }
            finally { Console.SetOut(output); }
            Assert.Equal(new[] { "Nie można wysłać faktury do systemu KSeF dla kontrahenta nie posiadającego numeru NIP", "Kod pocztowy jest niepoprawny lub nie został podany" },
                messages.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>An ordinary buyer, confirmed by the register (91001) or not (91007), is no local-government unit nor VAT group member; no split payment.</summary>
        [Theory]
        [InlineData(91001)]
        [InlineData(91007)]
        public void OrdinaryInvoiceMarksNoLocalUnitNoVatGroupAndNoSplitPayment(int dokspId)
        {
            var faktura = Xml(new KSeFFactory().UtworzFakture(dokspId, false));
            var buyer = faktura.Element(Ns + "Podmiot2");

            Assert.Equal(new[] { "2", "2", "2" }, new[] { V(buyer, "JST"), V(buyer, "GV"), V(faktura.Element(Ns + "Fa").Element(Ns + "Adnotacje"), "P_18A") });
        }

        [Fact]
        public void DomesticBuyerNotConfirmedByTheRegisterHasItsNipAndWholeStreet()
        {
            // Document 91007 belongs to buyer 91004. Its NIP is reduced to digits, with no NrID,
            // and AdresL1 joins street, house number, postal code and city; the apartment is null
            // and does not appear.
            var buyer = Xml(new KSeFFactory().UtworzFakture(91007, false)).Element(Ns + "Podmiot2");

            Assert.Equal(new[] { "7791002032", null, "Aleja 3 Maja 3 45-001 Opole" },
                new[] { V(buyer.Element(Ns + "DaneIdentyfikacyjne"), "NIP"), V(buyer.Element(Ns + "DaneIdentyfikacyjne"), "NrID"), V(buyer.Element(Ns + "Adres"), "AdresL1") });
        }
    }
}
