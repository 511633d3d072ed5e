using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Services.Service;
using SelroTro.ObiektyDanych;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>The order side of the baselinker verb: its sub-verbs.</summary>
        static readonly Dictionary<string, Func<string[], int>> BaseLinkerOrderVerbs = new Dictionary<string, Func<string[], int>>
        {
            ["orders"] = Orders, ["documents"] = Documents, ["journal"] = Journal, ["debt"] = Debt,
        };

        static DateTime Date(string text) => DateTime.Parse(text, CultureInfo.InvariantCulture);

        static int Done(string error)
        {
            Console.WriteLine(error ?? "OK");
            return error == null ? 0 : 1;
        }

        /// <summary>orders list FROM_DATE | statuses | status ORDER_ID STATUS_ID | reserve FROM_DATE LOGIN_ID</summary>
        static int Orders(string[] args)
        {
            var service = new OrdersService();
            string error = null;
            switch (args[0])
            {
                case "list":
                    var orders = service.GetOrders(Date(args[1]), null, null, out error, null);
                    Print(orders.Select(o => new { o.OrderId, o.OrderStatusId, o.DateAdd, o.UserLogin, o.InvoiceNip, Invoice = o.WantInvoiceBool, o.PaymentDone, o.ExtraField1,
                        Products = string.Join(", ", o.Products.Select(p => $"{p.SKU} x{p.Quantity} ({p.ProductId})")) }));
                    return Done(error);
                case "statuses":
                    Print(service.GetOrderStatusList(out error));
                    return Done(error);
                case "status":
                    service.SetOrderStatus(int.Parse(args[1]), int.Parse(args[2]), out error);
                    return Done(error);
                case "reserve":
                    orders = service.GetOrders(Date(args[1]), null, null, out error, null);
                    service.LinkArticlesForOrders(orders);
                    foreach (var result in service.CreateReservations(orders, int.Parse(args[2])))
                        Console.Write(result?.ToString() ?? "(reservation exists)" + Environment.NewLine);
                    return Done(error);
            }
            return PrintHelp(1);
        }

        /// <summary>documents series | invoices ORDER_ID | add-invoice ORDER_ID SERIES_ID | invoice-file INVOICE_ID FILE [NUMBER] | receipts | receipt ORDER_ID | push DOKSP_ID ORDER_ID</summary>
        static int Documents(string[] args)
        {
            var service = new SaleDocumentService();
            string error = null;
            switch (args[0])
            {
                case "series":
                    Print(service.GetSeries(out error));
                    return Done(error);
                case "invoices":
                    Print(service.GetInvoices(null, int.Parse(args[1]), null, null, null, out error)
                        .Select(i => new { i.InvoiceId, i.OrderId, i.SeriesId, i.Number, i.DateAdd, i.TotalPriceNetto, i.TotalPriceBrutto, i.InvoiceNip, i.ExternalInvoiceNumber }));
                    return Done(error);
                case "add-invoice":
                    Console.WriteLine(service.AddInvoice(int.Parse(args[1]), int.Parse(args[2]), out error));
                    return Done(error);
                case "invoice-file":
                    service.AddOrderInvoiceFile(int.Parse(args[1]), args[2], args.Length > 3 ? args[3] : null, out error, documentDataIsFilePath: true);
                    return Done(error);
                case "receipts":
                    Print(service.GetNewReceipts(null, out error).Select(r => new { r.ReceiptId, r.SeriesId, r.OrderId, r.DateAdd, r.PaymentMethod, r.Nip, Products = r.Products.Length }));
                    return Done(error);
                case "receipt":
                    var receipt = service.GetReceipt(null, int.Parse(args[1]), out error);
                    if (receipt != null)
                    {
                        Print(new[] { new { receipt.ReceiptId, receipt.SeriesId, receipt.OrderId, receipt.ReceiptFullNr, receipt.DateAdd, receipt.Currency, receipt.TotalPriceBrutto } });
                        Print(receipt.Items);
                    }
                    return Done(error);
                case "push":
                    var numbers = SaleDocumentNumbersService.GetDocumentNumbersWithExternalIds(new[] { args[2] }).First();
                    new OrdersService().GetDocumentSpAndUpdateBLInfoIfRequired(int.Parse(args[1]), numbers);
                    Print(SaleDocumentNumbersService.GetDocumentNumbersWithExternalIds(new[] { args[2] }));
                    return 0;
            }
            return PrintHelp(1);
        }

        /// <summary>journal [LAST_LOG_ID]</summary>
        static int Journal(string[] args)
        {
            var logs = new JournalService().GetJournalList(null, args.Length > 0 ? int.Parse(args[0]) : (int?)null, null, out var error);
            foreach (var log in logs ?? Enumerable.Empty<Integrations.BaseLinker.Common.Entities.OrderEventLog>())
                Console.WriteLine(log);
            return Done(error);
        }

        /// <summary>debt DOKSP_ID: the debt of the sale document, and the payment of the order that carries its number.</summary>
        static int Debt(string[] args)
        {
            var service = new DebtService();
            var document = CLDokumentSp.ZwrocDokumentSp(int.Parse(args[0]));
            Print(new[] { service.GetDebtInfo(document.DokspId) });
            var order = new OrdersService().GetOrders(null, null, 0, out var error, null).FirstOrDefault(o => o.ExtraField1 == document.Numer);
            if (order == null)
            {
                Console.WriteLine($"No order carries {document.Numer}: nothing to update");
                return Done(error);
            }
            var ids = service.GetDocumentSpIdAndPaymentMethodNumber(document.Numer);
            service.CheckAndUpdateDebt(service.GetDebtInfo(document.DokspId), order, ids[0], ids[1]);
            Print(new[] { service.GetDebtInfo(document.DokspId) });
            return Done(error);
        }
    }
}
