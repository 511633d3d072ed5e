/*
 * Implements the orders, documents, journal and debt verbs of the BaseLinker command line, each
 * taking its arguments with the area name already removed. Each verb calls a BaseLinker service,
 * passes the service's error text to Check, which throws on a non-null error, and prints results
 * through Print.
 */
using System;
using System.Globalization;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Services.Service;
using SelroTro.ObiektyDanych;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>
        /// InvariantCulture makes the same text parse the same way regardless of the machine's
        /// regional settings; unreadable text throws and ends the verb.
        /// </summary>
        static DateTime BaseLinkerDate(string text) => DateTime.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>orders list FROM_DATE | statuses | status ORDER_ID STATUS_ID | reserve FROM_DATE LOGIN_ID</summary>
        static int BaseLinkerOrders(string[] args)
        {
            var service = new OrdersService();
            string error;
            // FirstOrDefault gives null when there are no arguments, which matches no case and
            // falls through to the help with exit 1.
            switch (args.FirstOrDefault())
            {
                case "list":
                    var orders = service.GetOrders(BaseLinkerDate(args[1]), null, null, out error, null);
                    Check(error);
                    // Products are flattened into one column, e.g. SKU ABC, quantity 2 and product
                    // id 123 give "ABC x2 (123)".
                    Print(orders.Select(o => new { o.OrderId, o.OrderStatusId, o.DateAdd, o.UserLogin, o.InvoiceNip, Invoice = o.WantInvoiceBool, o.PaymentDone, o.ExtraField1,
                        Products = string.Join(", ", o.Products.Select(p => $"{p.SKU} x{p.Quantity} ({p.ProductId})")) }));
                    return 0;
                case "statuses":
                    var statuses = service.GetOrderStatusList(out error);
                    Check(error);
                    Print(statuses);
                    return 0;
                case "status":
                    service.SetOrderStatus(int.Parse(args[1]), int.Parse(args[2]), out error);
                    Check(error);
                    return 0;
                case "reserve":
                    // Reuses the orders variable declared in the list case, since all switch
                    // sections share one scope.
                    orders = service.GetOrders(BaseLinkerDate(args[1]), null, null, out error, null);
                    Check(error);
                    // The linking ends with message boxes; with no display they cannot open (the links are saved before).
                    try { service.LinkArticlesForOrders(orders); }
                    catch (TypeInitializationException) when (Environment.GetEnvironmentVariable("DISPLAY") == null) { }
                    // args[2] is parsed as the login id; a null result prints "reservation exists"
                    // followed by a newline.
                    foreach (var result in service.CreateReservations(orders, int.Parse(args[2])))
                        Console.Write(result?.ToString() ?? "reservation exists" + Environment.NewLine);
                    return 0;
            }
            return PrintHelp(1);
        }

        /// <summary>documents series | invoices ORDER_ID | add-invoice ORDER_ID SERIES_ID | invoice-file INVOICE_ID FILE [NUMBER] | receipts | receipt ORDER_ID | push DOKSP_ID ORDER_ID</summary>
        static int BaseLinkerDocuments(string[] args)
        {
            var service = new SaleDocumentService();
            string error = null;
            switch (args.FirstOrDefault())
            {
                case "series":
                    var series = service.GetSeries(out error);
                    Check(error);
                    Print(series);
                    break;
                case "invoices":
                    var invoices = service.GetInvoices(null, int.Parse(args[1]), null, null, null, out error);
                    Check(error);
                    Print(invoices.Select(i => new { i.InvoiceId, i.OrderId, i.SeriesId, i.Number, i.DateAdd, i.TotalPriceNetto, i.TotalPriceBrutto, i.InvoiceNip, i.ExternalInvoiceNumber }));
                    break;
                case "add-invoice":
                    var invoiceId = service.AddInvoice(int.Parse(args[1]), int.Parse(args[2]), out error);
                    Check(error);
                    Console.WriteLine(invoiceId);
                    break;
                case "invoice-file":
                    // The file path in args[2] is passed as the document data, and the optional
                    // number in args[3] is null when it is absent; the error is checked after the
                    // switch.
                    service.AddOrderInvoiceFile(int.Parse(args[1]), args[2], args.Length > 3 ? args[3] : null, out error, documentDataIsFilePath: true);
                    break;
                case "receipts":
                    var receipts = service.GetNewReceipts(null, out error);
                    Check(error);
                    Print(receipts.Select(r => new { r.ReceiptId, r.SeriesId, r.OrderId, r.DateAdd, r.PaymentMethod, r.Nip, Products = r.Products.Length }));
                    break;
                case "receipt":
                    var receipt = service.GetReceipt(null, int.Parse(args[1]), out error);
                    Check(error);
                    Print(new[] { new { receipt.ReceiptId, receipt.SeriesId, receipt.OrderId, receipt.ReceiptFullNr, receipt.DateAdd, receipt.Currency, receipt.TotalPriceBrutto } });
                    Print(receipt.Items);
                    break;
                case "push":
                    // Looks up numbers and external ids for the order id in args[2]; First throws
                    // if none come back. The same lookup is printed after the update so its effect
                    // shows.
                    var numbers = SaleDocumentNumbersService.GetDocumentNumbersWithExternalIds(new[] { args[2] }).First();
                    // Here the error is the method's return value, not an out parameter.
                    error = new OrdersService().GetDocumentSpAndUpdateBLInfoIfRequired(int.Parse(args[1]), numbers);
                    Print(SaleDocumentNumbersService.GetDocumentNumbersWithExternalIds(new[] { args[2] }));
                    break;
                default:
                    return PrintHelp(1);
            }
            // Cases that already passed Check reach this line with null, so only invoice-file and
            // push are decided here.
            Check(error);
            return 0;
        }

        /// <summary>journal [LAST_LOG_ID]</summary>
        static int BaseLinkerJournal(string[] args)
        {
            // With no argument the last log id is null; otherwise args[0] is parsed as an int.
            var logs = new JournalService().GetJournalList(null, args.Length > 0 ? int.Parse(args[0]) : (int?)null, null, out var error);
            Check(error);
            logs.ForEach(Console.WriteLine);
            return 0;
        }

        /// <summary>debt DOKSP_ID: the debt of the sale document, and the payment of the order that carries its number.</summary>
        static int BaseLinkerDebt(string[] args)
        {
            var service = new DebtService();
            var document = CLDokumentSp.ZwrocDokumentSp(int.Parse(args[0]));
            Print(new[] { service.GetDebtInfo(document.DokspId) });
            // Picks the first order whose ExtraField1 equals the document number; the ?. makes a
            // null list give no order, and Check then throws if an error was returned.
            var order = new OrdersService().GetOrders(null, null, 0, out var error, null)?.FirstOrDefault(o => o.ExtraField1 == document.Numer);
            Check(error);
            if (order == null)
            {
                Console.WriteLine($"no order carries {document.Numer}: nothing to update");
                return 0;
            }
            // The array is read by position, and ids[0] and ids[1] go to CheckAndUpdateDebt in
            // that order.
            var ids = service.GetDocumentSpIdAndPaymentMethodNumber(document.Numer);
            // Debt info is read again before and after the update, so the two printed rows show
            // its effect.
            service.CheckAndUpdateDebt(service.GetDebtInfo(document.DokspId), order, ids[0], ids[1]);
            Print(new[] { service.GetDebtInfo(document.DokspId) });
            return 0;
        }
    }
}
