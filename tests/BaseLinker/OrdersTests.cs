/*
 * Runs the order, document, journal and debt services against a local HTTP endpoint for the order
 * API and a database seeded by Connect. NewOrder builds an order worth 30 gross, made of delivery
 * 10 plus one product at 20. Added sends that order through AddOrder, removes any documents
 * already tied to the returned id and reads the order back. The tests then reserve stock, fetch
 * orders from a failing endpoint, add and number invoices, list receipts, read the event journal
 * and settle debts. Results are checked in the database with Sql and Scalar.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.Services.Config;
using GALBEVIA.Integrations.BaseLinker.Services.Service;
using SelroTro.MotoDB;
using Xunit;
using static GALBEVIA.Tests.Db;

namespace GALBEVIA.Tests.BaseLinker
{
    /// <summary>The order jobs through the 018 services, against the stand-in BaseLinker API and the database.</summary>
    public class OrdersTests
    {
        /// <summary>
        /// Settings in the loader's JSON form. Besides the token and base URL, the test below shows
        /// contractor 99001 taking orders without a tax number and article 99102 carrying the
        /// delivery line.
        /// </summary>
        const string Config = "{\"Token\":\"stand-in-token\",\"BaseUrl\":\"http://127.0.0.1:5080/baselinker/connector.php\",\"ContractorId\":99001,\"DeliveryCostArticleId\":99102}";

        /// <summary>The technical contractor 99001, contractor 99002 (NIP 999-000-11-11), article 99101 linked to product 99501, delivery article 99102.</summary>
        static OrdersService Connect()
        {
            // Deletes run child to parent: document lines, then documents, then addresses, then
            // contractors. The extra tax-number filter also removes the contractor that an earlier
            // reservation run created for the new-contractor order, so that order again finds no
            // match. VAT rate 99 is upserted at 23 percent for both articles. Only article 99101
            // is linked, to product 99501.
            Sql(@"delete from mbiz.dokument_mag_poz where dokmag_id in (select dokmag_id from mbiz.dokument_mag where kontr_id in (select kontr_id from mbiz.kontrahent where kontr_id in (99001, 99002) or nip = '9990002222'));
                  delete from mbiz.dokument_mag where kontr_id in (select kontr_id from mbiz.kontrahent where kontr_id in (99001, 99002) or nip = '9990002222');
                  delete from mbiz.kontrahent_adres where kontr_id in (select kontr_id from mbiz.kontrahent where kontr_id in (99001, 99002) or nip = '9990002222');
                  delete from mbiz.kontrahent where kontr_id in (99001, 99002) or nip = '9990002222';
                  insert into mbiz.kontrahent (kontr_id, nazwa, skrot, nip, filia_id) values (99001, 'Sklep', 'TSO-SKLEP', null, 1), (99002, 'Firma', 'TSO-FIRMA', '999-000-11-11', 1);
                  delete from mbiz.artykul_baselinker where art_id in (99101, 99102); delete from mbiz.artykul where art_id in (99101, 99102);
                  insert into mbiz.s_stawka_vat values (99, 23) on conflict (nr_stawki_vat) do update set procent_vat = 23;
                  insert into mbiz.artykul (art_id, prefiks, prefiks_indeks, nazwa, nr_stawki_vat) values (99101, 'TSO', 'TSO99101', 'Filtr', 99), (99102, 'TSO', 'TSO99102', 'Dostawa', 99);
                  insert into mbiz.artykul_baselinker (art_id, product_id, category_id) values (99101, '99501', '1')");
            // Settings are loaded again on every Connect, before the service is created.
            ConfigLoader.Config_FromJson(Config);
            return new OrdersService();
        }

        /// <summary>
        /// A tax number sets WantInvoiceString to "1" and fills InvoiceNip; without one the flag is
        /// "0" and the NIP is empty. PaymentDone 30 equals delivery 10 plus 20 times 1, the full
        /// gross value; paid false sets it to 0.
        /// </summary>
        static Order NewOrder(string login, string nip, string productId, bool paid = true) => new Order
        {
            OrderStatusId = 1, DateAdd = DateTime.Now, Currency = "PLN", UserLogin = login, Email = login + "@example.com", Phone = "500100100",
            WantInvoiceString = nip == null ? "0" : "1", InvoiceNip = nip ?? "", InvoiceFullName = "Jan Nowak", InvoiceAddress = "Polna 5",
            InvoicePostCode = "00-950", InvoiceCity = "Warszawa", InvoiceCountryCode = "PL", DeliveryFullName = "Jan Nowak", DeliveryAddress = "Polna 5",
            DeliveryPostCode = "00-950", DeliveryCity = "Warszawa", DeliveryCountryCode = "PL", DeliveryPrice = 10, PaymentDone = paid ? 30 : 0,
            Products = new[] { new OrderProduct { ProductId = productId, SKU = "TSO99101", Name = "Filtr", PriceBrutto = 20, TaxRate = 23, Quantity = 1 } },
        };

        static Order Added(OrdersService service, Order order)
        {
            var id = service.AddOrder(order, out var error);
            Assert.Null(error);
            // Removes warehouse documents, their lines and the number row already bound to this
            // id, so the per-order counts below start from zero.
            Sql(@"delete from mbiz.dokument_mag_poz where dokmag_id in (select dokmag_id from mbiz.dokument_mag where external_id = :id);
                  delete from mbiz.dokument_mag where external_id = :id; delete from mbiz.document_x_external where external_id = :id", new { id = id.ToString() });
            // The order is read back from the service, so the tests work with its stored form
            // rather than the one built here.
            return service.GetSingleOrder(id.Value, out error);
        }

        /// <summary>
        /// Three orders cover the contractor choice. No tax number goes to the technical contractor
        /// 99001. A number written without dashes matches contractor 99002, which is stored with
        /// dashes. An unknown number creates a new contractor. Reserving a second time must add
        /// neither a document nor a contractor.
        /// </summary>
        [Fact]
        public void ReservationsAreMadeOnceForTechnicalExistingAndNewContractorsAndNumbersGoBack()
        {
            var service = Connect();
            var orders = new[] { NewOrder("tso-anon", null, "99501"), NewOrder("tso-firma", "9990001111", "99501"), NewOrder("tso-nowy", "9990002222", "99501") }
                .Select(o => Added(service, o)).ToList();

            var results = service.CreateReservations(orders, 1);

            Assert.All(results, r => Assert.Empty(r.Errors));
            Assert.All(results, r => Assert.StartsWith("RZ/", r.ProcessingNumbers.RZNumber));
            var contractors = orders.Select(o => Scalar<int>("select kontr_id from dokument_mag where external_id = :id", new { id = o.OrderId.ToString() })).ToArray();
            Assert.Equal(99001, contractors[0]);
            Assert.Equal(99002, contractors[1]);
            Assert.Equal(contractors[2], Scalar<int>("select kontr_id from kontrahent where nip = '9990002222'"));
            // The order without a tax number gets two lines: article 99101 for the linked product
            // and article 99102 for the delivery price.
            Assert.Equal(2, Scalar<int>("select count(*) from dokument_mag_poz p join dokument_mag d using (dokmag_id) where d.external_id = :id and p.art_id in (99101, 99102)", new { id = orders[0].OrderId.ToString() }));
            // The reservation number is written back to the order's ExtraField1 and to the
            // document-number table under the order's external id.
            Assert.Equal(results[2].ProcessingNumbers.RZNumber, service.GetSingleOrder(orders[2].OrderId, out _).ExtraField1);
            Assert.Equal(results[2].ProcessingNumbers.RZNumber, SaleDocumentNumbersService.GetDocumentNumbersWithExternalIds(new[] { orders[2].OrderId.ToString() }).Single().RZNumber);

            // Orders are read again, so the second run gets them as the first run left them.
            service.CreateReservations(orders.Select(o => service.GetSingleOrder(o.OrderId, out _)).ToList(), 1);
            // There is still one document per order and one contractor for the new tax number, so
            // the second run created nothing.
            Assert.All(orders, o => Assert.Equal(1, Scalar<int>("select count(*) from dokument_mag where external_id = :id", new { id = o.OrderId.ToString() })));
            Assert.Equal(1, Scalar<int>("select count(*) from kontrahent where nip = '9990002222'"));
        }

        /// <summary>
        /// Product 99999 has no link to an article, so the order gets one error naming that product
        /// id and no warehouse document.
        /// </summary>
        [Fact]
        public void OrderWithUnlinkedProductIsReportedAndNotReserved()
        {
            var service = Connect();
            var order = Added(service, NewOrder("tso-anon", null, "99999"));

            var result = service.CreateReservations(new[] { order }.ToList(), 1).Single();

            Assert.Contains("99999", result.Errors.Single());
            Assert.Equal(0, Scalar<int>("select count(*) from dokument_mag where external_id = :id", new { id = order.OrderId.ToString() }));
        }

        /// <summary>An API that answers the first request with one order and every later one with HTTP 500.</summary>
        [Fact]
        public void OrdersThatCannotBeFetchedGiveTheirError()
        {
            var service = Connect();
            // Port 0 lets the system pick a free port; the listener is stopped at once so
            // HttpListener can take that port for the swapped base URL.
            var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var url = ConfigCommon.BaseUrl;
            ConfigCommon.BaseUrl = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(ConfigCommon.BaseUrl);
            listener.Start();
            // Serves requests one at a time. The first gets HTTP 200 with one order of id 5, and
            // every later one gets HTTP 500 with an empty body. Once listener.Close runs in the
            // finally block, GetContext throws and this loop ends.
            Task.Run(() =>
            {
                for (var served = 0; ; served++)
                {
                    var response = listener.GetContext().Response;
                    response.StatusCode = served == 0 ? 200 : 500;
                    response.Close(Encoding.UTF8.GetBytes(served == 0 ? "{\"status\":\"SUCCESS\",\"orders\":[{\"order_id\":5}]}" : ""), false);
                }
            });
            try
            {
                // The first call takes order 5 from the first response and then hits the 500, so
                // it returns what it fetched together with the communication error.
                Assert.Equal(new[] { 5 }, service.GetOrders(null, null, 0, out var error, null).Select(o => o.OrderId));
                Assert.Contains("komunikacji z BaseLinker-em", error);
                // Every request now gets 500, so the call returns null along with the same kind of
                // error.
                Assert.Null(service.GetOrders(null, null, 0, out error, null));
                Assert.Contains("komunikacji z BaseLinker-em", error);
            }
            finally
            {
                // Closes the listener and restores the base URL so later tests reach the
                // configured endpoint again.
                listener.Close();
                ConfigCommon.BaseUrl = url;
            }
        }

        /// <summary>
        /// Uses the first series of type INVOICE. The invoice file is a temporary file holding a
        /// PDF header, passed as a path together with an external number. The invoice total of 30
        /// is the order's gross value.
        /// </summary>
        [Fact]
        public void InvoiceIsAddedWithItsFileAndTheSaleDocumentNumberGoesBackToTheOrder()
        {
            var orders = Connect();
            var order = Added(orders, NewOrder("tso-firma", "9990001111", "99501"));
            var documents = new SaleDocumentService();
            var series = documents.GetSeries(out _);

            var invoiceId = documents.AddInvoice(order.OrderId, series.First(s => s.SeriesType == "INVOICE").Id, out var error).Value;
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "%PDF-1.4");
            documents.AddOrderInvoiceFile(invoiceId, file, "FV/99601/2026", out error, documentDataIsFilePath: true);
            Assert.Null(error);
            var invoice = documents.GetInvoices(null, order.OrderId, null, null, null, out error).Single();
            Assert.Equal(30m, invoice.TotalPriceBrutto);
            Assert.Equal("FV/99601/2026", invoice.ExternalInvoiceNumber);

            // Inserts a sale document with the same number and a reservation number row for the
            // order. GetDocumentSpAndUpdateBLInfoIfRequired must then replace ExtraField1 with the
            // invoice number and record it in the number table.
            Sql(@"delete from mbiz.dokument_sp where doksp_id = 99601;
                  insert into mbiz.dokument_sp (doksp_id, numer, rodzaj, kontr_id, wartosc) values (99601, 'FV/99601/2026', 'F', 99002, 30);
                  insert into mbiz.document_x_external (external_id, number_rz, date_number_rz) values (:id, 'RZ/99601', now())", new { id = order.OrderId.ToString() });
            var numbers = SaleDocumentNumbersService.GetDocumentNumbersWithExternalIds(new[] { order.OrderId.ToString() }).Single();
            orders.GetDocumentSpAndUpdateBLInfoIfRequired(99601, numbers);

            Assert.Equal("FV/99601/2026", orders.GetSingleOrder(order.OrderId, out _).ExtraField1);
            Assert.Equal("FV/99601/2026", SaleDocumentNumbersService.GetDocumentNumbersWithExternalIds(new[] { order.OrderId.ToString() }).Single().InvoiceNumber);
        }

        [Fact]
        public void LatestDocumentIsTheOneWithTheWholeNumber()
        {
            // Both numbers contain the invoice number as text, one of them behind a prefix; only
            // the exact match 99801 is expected, where a substring match would find both.
            Sql(@"delete from mbiz.dokument_sp where doksp_id in (99801, 99802);
                  insert into mbiz.dokument_sp (doksp_id, numer, rodzaj) values (99801, 'FV/9980/2026', 'F'), (99802, 'KFV/9980/2026', 'F')");

            Assert.Equal(99801, SaleDocumentNumbersService.GetLatestDocumentId(new OrderProcessingDocumentNumbers { InvoiceNumber = "FV/9980/2026" }));
        }

        /// <summary>
        /// An order without a tax number asks for no invoice, so it is listed among new receipts.
        /// Its receipt totals 30 and holds the single product line by SKU.
        /// </summary>
        [Fact]
        public void OrderWithoutInvoiceWaitsForItsReceipt()
        {
            var order = Added(Connect(), NewOrder("tso-anon", null, "99501"));
            var documents = new SaleDocumentService();

            Assert.Contains(documents.GetNewReceipts(null, out _), r => r.OrderId == order.OrderId);
            var receipt = documents.GetReceipt(null, order.OrderId, out var error);
            Assert.Null(error);
            Assert.Equal(30m, receipt.TotalPriceBrutto);
            Assert.Equal("TSO99101", receipt.Items.Single().SKU);
        }

        /// <summary>
        /// A new order whose status is set has exactly two events: creation first, then the status
        /// change with ObjectId equal to the new status 2. Reading the order back in Added logs
        /// nothing.
        /// </summary>
        [Fact]
        public void JournalHoldsTheOrdersEvents()
        {
            var service = Connect();
            var order = Added(service, NewOrder("tso-anon", null, "99501"));
            service.SetOrderStatus(order.OrderId, 2, out _);

            var logs = new JournalService().GetJournalList(null, null, order.OrderId, out var error);

            Assert.Null(error);
            Assert.Equal(2, logs.Count);
            Assert.Equal(OrderEventLogType.OrderCreation, logs[0].LogType);
            Assert.Equal(OrderEventLogType.OrderStatusChange, logs[1].LogType);
            Assert.Equal(2, logs[1].ObjectId);
        }

        /// <summary>
        /// Two invoices of contractor 99002, with debts of 50 and 30, are checked against the same
        /// order paid 30. For each invoice, the order's field is set to its number and its document
        /// id and payment method are looked up. The 50 debt records 30 paid and stays open, while
        /// the 30 debt is settled with today's date.
        /// </summary>
        [Fact]
        public void PaymentSettlesTheDebtOnlyWhenItCoversItsValue()
        {
            var orders = Connect();
            var order = Added(orders, NewOrder("tso-firma", "9990001111", "99501"));
            var debts = new DebtService();
            // Payments are deleted before their debts and debts before their documents, so each
            // run starts without them.
            Sql(@"delete from mbiz.splata where wierz_id in (select wierz_id from mbiz.wierzytelnosc where doksp_id in (99701, 99702));
                  delete from mbiz.wierzytelnosc where doksp_id in (99701, 99702); delete from mbiz.dokument_sp where doksp_id in (99701, 99702);
                  insert into mbiz.dokument_sp (doksp_id, numer, rodzaj, kontr_id, wartosc, nr_sposobu_platnosci) values
                    (99701, 'FV/99701/2026', 'F', 99002, 50, 3), (99702, 'FV/99702/2026', 'F', 99002, 30, 3);
                  insert into mbiz.wierzytelnosc (doksp_id, termin, wartosc) values (99701, current_date, 50), (99702, current_date, 30)");

            foreach (var number in new[] { "FV/99701/2026", "FV/99702/2026" })
            {
                orders.SetOrderFields(order.OrderId, number, out _);
                // ids[0] is the sale document id, the one GetDebtInfo takes, and ids[1] the
                // payment method number.
                var ids = debts.GetDocumentSpIdAndPaymentMethodNumber(number);
                debts.CheckAndUpdateDebt(debts.GetDebtInfo(ids[0]), orders.GetSingleOrder(order.OrderId, out _), ids[0], ids[1]);
            }

            var partly = debts.GetDebtInfo(99701);
            Assert.False(partly.IsPaid);
            Assert.Equal(30m, partly.PaidValue);
            var whole = debts.GetDebtInfo(99702);
            Assert.True(whole.IsPaid);
            Assert.Equal(DateTime.Today, whole.PaymentDate);
        }
    }
}
