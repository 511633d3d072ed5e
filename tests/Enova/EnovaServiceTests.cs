/*
 * Drives EnovaService's contractor, document, payment and callback jobs end to end. Rows are
 * written straight to the mbiz tables with ids belonging to each test, then the service is called.
 * Results are read from RabbitMQ queues, from the JSON the callbacks return, or from the database.
 * Contractor and Document each recreate one row, deleting any earlier row with the same id first.
 * Every test that reads a queue purges it before its calls and reads it with Messages after them,
 * so it sees only the messages it caused.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using Dapper;
using GALBEVIA.Enova.Export;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using SelroTro.MotoDB;
using SelroTro.Ogolne;
using Xunit;
using static GALBEVIA.Tests.Db;

namespace GALBEVIA.Tests.Enova
{
    /// <summary>
    /// Jobs 20-23 through EnovaService against the database, the RabbitMQ broker and the eNova REST
    /// API stand-in. Rows use ids 61xx-64xx and days in 2031; each test empties the queues it reads.
    /// </summary>
    public class EnovaServiceTests
    {
        /// <summary>
        /// xUnit builds a new test-class instance per test, so each test gets its own service.
        /// </summary>
        readonly EnovaService service = new EnovaService();

        /// <summary>
        /// Declares the queue (durable, not exclusive, not auto-deleted) before use, so purging or
        /// reading works even if nothing has created it yet; a queue that already exists with other
        /// properties makes the declare fail.
        /// </summary>
        static IModel Channel(IConnection connection, string queue)
        {
            var channel = connection.CreateModel();
            channel.QueueDeclare(queue, true, false, false, null);
            return channel;
        }

        /// <summary>
        /// Connects with the same CLOgolne broker settings that FetchContractorFiks is given below.
        /// </summary>
        static IConnection Broker() => new ConnectionFactory
        {
            HostName = CLOgolne.EnovaRabbitAddress, Port = CLOgolne.EnovaRabbitPort, VirtualHost = CLOgolne.EnovaRabbitVHost,
            UserName = CLOgolne.EnovaRabbitUsername, Password = CLOgolne.EnovaRabbitPassword
        }.CreateConnection();

        static void Purge(string queue)
        {
            using (var connection = Broker())
            using (var channel = Channel(connection, queue))
                channel.QueuePurge(queue);
        }

        /// <summary>Takes every message off the queue.</summary>
        static List<JObject> Messages(string queue)
        {
            var messages = new List<JObject>();
            // BasicGet with auto-acknowledge returns null once the queue is empty, ending the
            // loop. Acknowledged messages are gone, so a later call returns only messages queued
            // since.
            using (var connection = Broker())
            using (var channel = Channel(connection, queue))
                for (var result = channel.BasicGet(queue, true); result != null; result = channel.BasicGet(queue, true))
                    messages.Add(JObject.Parse(Encoding.UTF8.GetString(result.Body.ToArray())));
            return messages;
        }

        /// <summary>
        /// Short name, name and tax number are built from the id; address and bank fields are
        /// fixed. A fiks row is written only when fiks is not null, so null leaves the contractor
        /// without one.
        /// </summary>
        static void Contractor(int id, string fiks, string created)
        {
            Sql("delete from mbiz.kontrahent where kontr_id = :id; delete from mbiz.kontrahent_fiks where kontr_id = :id", new { id });
            Sql(@"insert into mbiz.kontrahent (kontr_id, skrot, nazwa, nip, ulica, nr_domu, nr_lokalu, kod_pocztowy, miejscowosc, kod_kraju, nr_rachunku, data_utworzenia)
                values (:id, 'K' || :id, 'Firma ' || :id, '525000' || :id, 'Stary Rynek', '7', '3', '00-950', 'Warszawa', 'PL', '11 2222', :created::timestamp)",
                new { id, created });
            if (fiks != null)
                Sql("insert into mbiz.kontrahent_fiks values (:id, :fiks)", new { id, fiks });
        }

        /// <summary>
        /// A sale (sp) or warehouse (mag) document with one line (poz_id = the document's id) of 2 x 50.00
        /// at 23%; a correction's line is 1 x 50.00 and corrects the line of the corrected document.
        /// </summary>
        static void Document(string table, int id, string number, string kind, string issued, string modified = null, int? contractor = null,
            int? corrected = null, int? from = null, int? to = null)
        {
            // table is sp or mag and picks both the document table and the id column the line
            // refers to.
            string idColumn = table == "sp" ? "doksp_id" : "dokmag_id";
            Sql($"delete from mbiz.dokument_{table} where {idColumn} = :id; delete from mbiz.pozycja where poz_id = :id", new { id });
            // The sale or operation date is the issue day, and coalesce makes the modification
            // time fall back to the issue time when modified is null.
            if (table == "sp")
                Sql(@"insert into mbiz.dokument_sp (doksp_id, numer, rodzaj, kontr_id, data_wystawienia, data_sprzedazy, data_modyfikacji, doksp_id_pow)
                    values (:id, :number, :kind, :contractor, :issued::timestamp, :issued::date, coalesce(:modified, :issued)::timestamp, :corrected)",
                    new { id, number, kind, contractor, issued, modified, corrected });
            else
                Sql(@"insert into mbiz.dokument_mag (dokmag_id, numer, rodzaj, kontr_id, data_wystawienia, data_operacji, data_modyfikacji, nr_magazynu, nr_magazynu_docelowego)
                    values (:id, :number, :kind, :contractor, :issued::timestamp, :issued::date, coalesce(:modified, :issued)::timestamp, :from, :to)",
                    new { id, number, kind, contractor, issued, modified, from, to });
            // The shared VAT rate 61 and article 6100 are inserted on the first call and kept
            // afterwards by on conflict do nothing.
            Sql(@"insert into mbiz.s_stawka_vat (nr_stawki_vat, procent_vat, stawka) values (61, 23, '23%') on conflict do nothing;
                insert into mbiz.artykul (art_id, prefiks_indeks, nazwa) values (6100, 'TST-1', 'Filtr') on conflict do nothing");
            // A plain line is 2 x 50 = 100 net. A correction's line is 1 x 50 and points at the
            // corrected line, whose id equals the corrected document's id.
            Sql($@"insert into mbiz.pozycja (poz_id, {idColumn}, art_id, indeks, nazwa, jm, ilosc, cena, nr_stawki_vat, poz_id_pow)
                values (:id, :id, 6100, 'TST-1', 'Filtr', 'szt.', :quantity, 50, 61, :corrected)", new { id, quantity = corrected == null ? 2 : 1, corrected });
        }

        [Fact]
        public void ContractorsGoToTheQueueOnlyWithAFiks()
        {
            // 6101 and 6102 are created on the same day and 6103 a day later; only 6101 and 6103
            // get a fiks row.
            Contractor(6101, "F6101", "2031-01-07 10:00");
            Contractor(6102, null, "2031-01-07 11:00");
            Contractor(6103, "00000", "2031-01-08 11:00");
            Purge("Kontrahenci");

            service.SendContractorToQueueEnova(6101);
            Assert.Equal("Nie znaleziono numeru FIKS dla kontrahenta o ID 6102", Assert.Throws<Exception>(() => service.SendContractorToQueueEnova(6102)).Message);
            // 6103 is refused as well.
            Assert.Throws<Exception>(() => service.SendContractorToQueueEnova(6103));
            // The batch for the creation day of 6101 and 6102 sends 6101 again and passes over
            // 6102 without throwing, so two F6101 messages are expected. 6103, created later, is
            // not taken.
            service.SendContractorsToQueueEnova(new DateTime(2031, 1, 7));

            var messages = Messages("Kontrahenci");
            Assert.Equal(new[] { "F6101", "F6101" }, messages.Select(m => (string)m["Fiks"]));
            Assert.Equal("WSEnova.asmx/ReturnContractor?fiks=F6101", (string)messages[0]["Url"]);
        }

        [Fact]
        public void FiksFetchedFromEnovaIsStoredAndTheContractorQueued()
        {
            Contractor(6104, null, "2031-01-09 10:00");
            Purge("Kontrahenci");

            // The fetch URL comes from the EnovaFiksAddress app setting with the contractor id
            // filled in.
            string fiks = service.FetchContractorFiks(6104, string.Format(ConfigurationManager.AppSettings["EnovaFiksAddress"], 6104),
                CLOgolne.EnovaRabbitAddress, CLOgolne.EnovaRabbitPort, CLOgolne.EnovaRabbitVHost, CLOgolne.EnovaRabbitUsername, CLOgolne.EnovaRabbitPassword);

            // A successful fetch stores the fiks on the contractor and queues it exactly once.
            Assert.NotEqual("", fiks);
            Assert.Equal(fiks, new SVKontrahent().GetContractorFiks(6104));
            Assert.Equal(fiks, (string)Messages("Kontrahenci").Single()["Fiks"]);
            // A call path the API does not know gives an empty fiks rather than an exception.
            Assert.Equal("", service.FetchContractorFiks(6104, CLOgolne.EnovaAPIAddress + "api/NoSuchCall", CLOgolne.EnovaRabbitAddress,
                CLOgolne.EnovaRabbitPort, CLOgolne.EnovaRabbitVHost, CLOgolne.EnovaRabbitUsername, CLOgolne.EnovaRabbitPassword));
        }

        [Fact]
        public void DocumentsOfTheDayGoToTheQueueWithTheirTypeAndCallback()
        {
            // Three documents are issued on the day under test: sale F, sale T and warehouse P.
            // 6201 is modified two days later. 6204 is issued two days earlier but modified on
            // that day.
            Document("sp", 6201, "FA 6201/2031", "F", "2031-02-03 10:00", modified: "2031-02-05 10:00");
            Document("sp", 6202, "CS 6202/2031", "T", "2031-02-03 11:00");
            Document("mag", 6203, "PZ 6203/2031", "P", "2031-02-03 12:00");
            Document("sp", 6204, "PG 6204/2031", "G", "2031-02-01 12:00", modified: "2031-02-03 13:00");
            Purge("Dokumenty");

            // false selects by issue day and true by modification day. Reading the queue between
            // the calls empties it, so modified holds only the second call's messages.
            service.EnovaWarehouseDocumentsService(new DateTime(2031, 2, 3), false);
            var issued = Messages("Dokumenty");
            service.EnovaWarehouseDocumentsService(new DateTime(2031, 2, 3), true);
            var modified = Messages("Dokumenty");

            // Kind decides the type and callback: F gives Wz, T gives WzK and P gives PZ. The
            // number's leading symbol is replaced, so FA 6201/2031 becomes WzF 6201/2031 and CS
            // 6202/2031 becomes WzKP 6202/2031. 6204 was not issued that day and stays out.
            Assert.Equal(new[] { "6201 Wz WSEnova.asmx/ReturnWz?docNumber=WzF 6201/2031", "6202 WzK WSEnova.asmx/ReturnWzK?docNumber=WzKP 6202/2031",
                "6203 PZ WSEnova.asmx/ReturnPZ?docNumber=PZ 6203/2031" }, issued.Select(m => $"{m["DokumentId"]} {m["TypDokumentu"]} {m["Url"]}"));
            // By modification day, 6204 appears as WzP 6204/2031, and 6201, modified later, does
            // not.
            Assert.Contains("WSEnova.asmx/ReturnWz?docNumber=WzP 6204/2031", modified.Select(m => (string)m["Url"]));
            Assert.DoesNotContain("6201", modified.Select(m => (string)m["DokumentId"]));
        }

        [Fact]
        public void PaymentRegisteredWithEnovaIsRecordedOnItsInvoiceAfterLogin()
        {
            Document("sp", 6301, "FA 6301/2031", "F", "2031-03-01 10:00");
            // The receivable of 123.45 is recreated with no payments.
            Sql(@"delete from mbiz.splata where wierz_id in (select wierz_id from mbiz.wierzytelnosc where doksp_id = 6301);
                  delete from mbiz.wierzytelnosc where doksp_id = 6301; insert into mbiz.wierzytelnosc (doksp_id, wartosc) values (6301, 123.45)");
            Purge("Zaplaty");
            // Registers a payment against the invoice's number on the API side, for
            // EnovaPaymentsService to collect.
            using (var client = new WebClient())
                client.UploadString(CLOgolne.EnovaAPIAddress + "api/Payments", "{\"DocumentSymbol\": \"FA 6301/2031\", \"Amount\": 123.45, \"PaymentDate\": \"2031-03-10\"}");

            string token = CLOgolne.EnovaAPIToken;
            // The token is a static setting, so finally restores it even if the call throws, and
            // later calls use the right token.
            CLOgolne.EnovaAPIToken = "wrong-token";
            try { service.EnovaPaymentsService(); }
            finally { CLOgolne.EnovaAPIToken = token; }
            // With a wrong token nothing is recorded: paid 0.00 and settled flag N.
            Assert.Equal("0.00 N", Scalar<string>("select zaplacono || ' ' || splacone from mbiz.wierzytelnosc where doksp_id = 6301"));

            new EnovaService().EnovaPaymentsService();
            // With the right token, a payment of the full amount on the API's payment date is
            // added, and the receivable is marked settled.
            Assert.Equal("123.45 2031-03-10 T", Scalar<string>("select s.kwota || ' ' || s.data::date || ' ' || w.splacone from mbiz.splata s join mbiz.wierzytelnosc w on w.wierz_id = s.wierz_id where w.doksp_id = 6301"));
            Assert.Empty(Messages("Zaplaty"));
        }

        [Fact]
        public void CallbacksReturnContractorAndDocumentsAsEnovaTakesThem()
        {
            Contractor(6401, "F6401", "2031-04-01 10:00");
            // Correction 6403 points at invoice 6402 and its line at 6402's line. 6404 moves goods
            // from warehouse 1 to 2 without a contractor.
            Document("sp", 6402, "FA 6402/2031", "F", "2031-04-02 10:00", contractor: 6401);
            Document("sp", 6403, "FK 6403/2031", "K", "2031-04-03 10:00", contractor: 6401, corrected: 6402);
            Document("mag", 6404, "MM 6404/2031", "M", "2031-04-03 11:00", from: 1, to: 2);
            Document("mag", 6405, "PZ 6405/2031", "P", "2031-04-03 12:00", contractor: 6401);
            // przeliczanie_dok is forced to G only around the contractor call and deleted in
            // finally, so the setting does not outlive it.
            Sql("insert into mbiz.konfiguracja_globalna values ('przeliczanie_dok', 'G') on conflict (nazwa) do update set wartosc = 'G'");
            JObject contractor;
            try { contractor = JObject.Parse(service.GetEnovaContractor("F6401")); }
            finally { Sql("delete from mbiz.konfiguracja_globalna where nazwa = 'przeliczanie_dok'"); }

            // The contractor's fiks comes back as the code of its first bank account.
            Assert.Equal("Stary Rynek 7 3 950 1 F6401 11 2222", string.Join(" ", contractor["AdresUlica"], contractor["AdresNrDomu"], contractor["AdresNrLokalu"],
                contractor["AdresKodPocztowy"], contractor["VATLiczonyOd"], contractor["RachunkiBankowe"][0]["Kod"], contractor["RachunkiBankowe"][0]["NrRachunku"]));
            Assert.Null(service.GetEnovaContractor("NO-SUCH"));

            // Documents are looked up by the rewritten number, WzF for the FA invoice; the net
            // value is 2 x 50 = 100.
            var invoice = JObject.Parse(service.EnovaWarehouseDocument("WzF 6402/2031"));
            Assert.Equal("WzF 6402/2031 F6401 100 True", $"{invoice["Numer"]} {invoice["Kontrahent"]["KontrahentFiks"]} {invoice["Pozycje"][0]["Wartosc"]["WartoscNetto"]} {invoice["ObliczonyOdNetto"]}");
            var correction = JObject.Parse(service.EnovaWarehouseCorrectionDocument("WzKF 6403/2031"));
            // The correction names its source invoice by id and number. Its line of 1 x 50 at 23%
            // is 61.5 gross, with quantity -1 and unit price -61.5. The unit is szt, without the
            // stored dot.
            Assert.Equal("WzKF 6403/2031 6402 FA 6402/2031 -1 61.5 -61.5 szt", $"{correction["Numer"]} {correction["SprzedazDokId"]} {correction["SprzedazNumer"]} " +
                $"{correction["Pozycje"][0]["Ilosc"]} {correction["Pozycje"][0]["Wartosc"]["WartoscBrutto"]} {correction["Pozycje"][0]["Wartosc"]["CenaJednostkowaBrutto"]} " +
                $"{correction["Pozycje"][0]["Artykul"]["Jm"]}");
            // With isDocMag the number is looked up among warehouse documents. The transfer has
            // source and target warehouses and no contractor, which prints as empty.
            var transfer = JObject.Parse(service.EnovaWarehouseDocument("MM 6404/2031", isDocMag: true));
            Assert.Equal("1 2 ", $"{transfer["MagazynZrodlowy"]} {transfer["MagazynDocelowy"]} {transfer["Kontrahent"]}");
            var pz = JObject.Parse(service.EnovaPZ("PZ 6405/2031"));
            // PZ 6405 keeps its own number and carries the contractor's fiks and the net value of
            // 100.
            Assert.Equal("PZ 6405/2031 F6401 100", $"{pz["NumerPz"]} {pz["Kontrahent"]["KontrahentFiks"]} {pz["Pozycje"][0]["Wartosc"]["WartoscNetto"]}");
        }

        /// <summary>The street line (street, then building) splits at its last number, whatever the street name holds.</summary>
        [Theory]
        [InlineData("Aleja 3 Maja", "3", "Aleja 3 Maja|3|")]
        [InlineData("   ", null, "||")]
        public void ContractorStreetLineSplitsIntoStreetAndBuilding(string street, string building, string expected)
        {
            // The contractor is recreated for each case, then its street and building are
            // overwritten and its unit cleared.
            Contractor(6105, "F6105", "2031-01-10 10:00");
            Sql("update mbiz.kontrahent set ulica = :street, nr_domu = :building, nr_lokalu = null where kontr_id = 6105", new { street, building });

            var contractor = JObject.Parse(service.GetEnovaContractor("F6105"));
            // With a 3 inside the street name and building 3, the street stays whole. A blank
            // street with no building gives three empty parts.
            Assert.Equal(expected, $"{contractor["AdresUlica"]}|{contractor["AdresNrDomu"]}|{contractor["AdresNrLokalu"]}");
        }
    }
}
