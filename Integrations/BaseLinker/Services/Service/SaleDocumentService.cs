/*
 * Wraps the remote order API's calls for document series, invoices, invoice files and receipts.
 * Each public call builds a parameter object and sends it through OrdersCmd. Failures are reported
 * in the out error string rather than thrown: a non-OK HTTP status gives a communication error,
 * and a parsed response whose Status is not SUCCESS gives an error response, with null returned or
 * the method simply returning. The constructor makes sure ConfigCommon is loaded through
 * ConfigLoader, then fills the static SaleDocumentSeriesList.Series cache once and throws if the
 * series cannot be fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using GALBEVIA.Integrations.BaseLinker.Cmd;
using GALBEVIA.Integrations.BaseLinker.Common;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Statics;
using GALBEVIA.Integrations.BaseLinker.Entities;
using GALBEVIA.Integrations.BaseLinker.Helpers;
using GALBEVIA.Integrations.BaseLinker.Parameters.Orders;
using GALBEVIA.Integrations.BaseLinker.Responses.Orders;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Services.Config;

namespace GALBEVIA.Integrations.BaseLinker.Services.Service
{
    public class SaleDocumentService
    {

        /// <summary>
        /// Construction can send a network request when the series cache is empty and throws if
        /// that request fails, so creating the service can itself fail.
        /// </summary>
        public SaleDocumentService()
        {
            LoadConfig();
            SetStaticSeries();
        }

        /// <summary>
        /// Once ConfigCommon.Loaded is true, later instances reuse the static values without
        /// loading again.
        /// </summary>
        private void LoadConfig()
        {
            if (!Common.Config.ConfigCommon.Loaded)
            {
                ConfigLoader.Load();
            }
        }
        /// <summary>
        /// First throws InvalidOperationException when no series has type "INVOICE"; when several
        /// do, the first one in the list returned by the API is used.
        /// </summary>
        private Series GetDefaultInvoiceSeries()
        {
            SetStaticSeries();
            var invoiceSeries = SaleDocumentSeriesList.Series.Where(s => s.SeriesType == "INVOICE").First();

            return invoiceSeries;
        }
        /// <summary>
        /// Same as the invoice lookup, but for type "RECEIPT", and it also throws when none exists.
        /// </summary>
        private Series GetDefaultReceiptSeries()
        {
            SetStaticSeries();
            var receiptSeries = SaleDocumentSeriesList.Series.Where(s => s.SeriesType == "RECEIPT").First();

            return receiptSeries;
        }
        /// <summary>
        /// The fetch happens only while the cache is null, and only that fetch can set error, so a
        /// filled cache never throws here. A failed fetch leaves Series null, so the next call
        /// tries again.
        /// </summary>
        private void SetStaticSeries()
        {
            string error = null;

            if (SaleDocumentSeriesList.Series == null)
            {
                SaleDocumentSeriesList.Series = GetSeries(out error);
            }
            if (!String.IsNullOrWhiteSpace(error))
            {
                throw new Exception("Error in SaleDocumentService :" + error);
            }
        }
        /// <summary>
        /// Zwraca numery seeri, jeżeli error = null to wszystko ok jezeli nie to nie ok
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public List<Series> GetSeries(out string error)
        {
            var prms = new GetSeriesParams();
            error = null;

            var response = new OrdersCmd().GetSeries(prms);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(response);

                return null;
            }

            // The body is parsed only after a 200 status, so invalid JSON here throws an exception
            // instead of filling error.
            var responseObject = JsonConvert.DeserializeObject<GetSeriesResponse>(response.Content);

            if (responseObject.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(response);

                return null;
            }

            return responseObject.Series.ToList();
        }
        /// <summary>
        /// The filters are passed unchanged into GetInvoicesParams, and getExternalInvoices
        /// defaults to true. A body that cannot be deserialised raises an exception out of this
        /// method rather than setting error.
        /// </summary>
        public List<Invoice> GetInvoices(int? invoiceId, int? orderId, DateTime? datefrom, int? invoiceIdFrom, int? seriesId, out string error, bool? getExternalInvoices = true)
        {
            var prms = new GetInvoicesParams()
            {
                InvoiceId = invoiceId,
                OrderId = orderId,
                DateFrom = datefrom,
                IdFrom = invoiceIdFrom,
                SeriesId = seriesId,
                GetExternalInvoices = getExternalInvoices
            };
            error = null;

            var response = new OrdersCmd().GetInvoices(prms);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(response);

                return null;
            }

            try
            {
                GetInvoicesResponse responseObject = JsonConvert.DeserializeObject<GetInvoicesResponse>(response.Content);
                if (responseObject.Status != Status.SUCCESS)
                {
                    error = ResponseHelper.HandleErrorResponse(response);
                    return null;
                }
                return responseObject.Invoices.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns the new invoice id taken from the response, or null with error set.
        /// </summary>
        public int? AddInvoice(int orderId, int seriesId, out string error)
        {
            var prms = new AddInvoiceParams()
            {
                OrderId = orderId,
                SeriesId = seriesId
            };
            error = null;

            var response = new OrdersCmd().AddInvoice(prms);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(response);

                return null;
            }

            var responseObject = JsonConvert.DeserializeObject<AddInvoiceResponse>(response.Content);

            if (responseObject.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(response);

                return null;
            }

            return responseObject.InvoiceId;
        }
        /// <summary>
        /// The file value is "data:" followed either by the Base64 text of the file at documentData
        /// or by documentData exactly as given. For example, a file whose Base64 text is X is sent
        /// as "data:X".
        /// </summary>
        public void AddOrderInvoiceFile(int invoiceId, string documentData, string externalInvoiceNumber, out string error, bool documentDataIsFilePath = false)
        {
            string data;

            if (documentDataIsFilePath)
            {
                // FileToBase64 returns null for a missing file, which is reported as the error and
                // nothing is sent.
                data = FileToBase64(documentData);
                if (data == null)
                {
                    error = "Nie odnaleziono pliku: " + documentData;
                    return;
                }
                data = "data:" + data;
            }
            else
            {
                data = "data:" + documentData;
            }
            var prms = new AddOrderInvoiceFileParams()
            {
                InvoiceId = invoiceId,
                File = data,
                ExternalInvoiceNumber = externalInvoiceNumber
            };
            // error is cleared only after the file check, so the early return for a missing file
            // keeps its message.
            error = null;

            var response = new OrdersCmd().AddOrderInvoiceFile(prms);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(response);

                return;
            }

            var responseObject = JsonConvert.DeserializeObject<AddOrderInvoiceFileResponse>(response.Content);

            if (responseObject.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(response);

                return;
            }
        }
        /// <summary>
        /// Returns the response's OrdersReceipt entries as a list, or null with error set.
        /// </summary>
        public List<OrderReceipt> GetNewReceipts(int? seriesId, out string error)
        {
            var prms = new GetNewReceiptsParams()
            {
                SeriesId = seriesId
            };
            error = null;

            var response = new OrdersCmd().GetNewReceipts(prms);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(response);

                return null;
            }

            var responseObject = JsonConvert.DeserializeObject<GetNewReceiptsResponse>(response.Content);

            if (responseObject.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(response);

                return null;
            }

            return responseObject.OrdersReceipt.ToList();
        }
        /// <summary>
        /// The whole body is deserialised as a Receipt, whose own Status is checked, so the object
        /// returned is the parsed response itself.
        /// </summary>
        public Receipt GetReceipt(int? receiptId, int? orderId, out string error)
        {
            var prms = new GetReceiptParams()
            {
                ReceiptId = receiptId,
                OrderId = orderId
            };
            error = null;

            var response = new OrdersCmd().GetReceipt(prms);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(response);

                return null;
            }

            var responseObject = JsonConvert.DeserializeObject<Receipt>(response.Content);

            if (responseObject.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(response);

                return null;
            }

            return responseObject;
        }
        /// <summary>
        /// Sends the receipt number, printing date and printer-error flag for receiptId, with
        /// printerError defaulting to false; the outcome is reported only through error.
        /// </summary>
        public void SetOrderReceipt(int receiptId, string receiptNumber, DateTime printingDate, out string error, bool printerError = false)
        {
            var prms = new SetOrderReceiptParams()
            {
                ReceiptId = receiptId,
                ReceiptNr = receiptNumber,
                Date = printingDate,
                PrinterError = printerError
            };
            error = null;

            var response = new OrdersCmd().SetOrderReceipt(prms);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(response);

                return;
            }

            var responseObject = JsonConvert.DeserializeObject<SetOrderReceiptResponse>(response.Content);

            if (responseObject.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(response);

                return;
            }
        }
        /// <summary>
        /// Returns null instead of throwing for a missing path, and AddOrderInvoiceFile turns that
        /// null into an error message. The whole file is read into memory before it is encoded.
        /// </summary>
        public static string FileToBase64(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            return Convert.ToBase64String(File.ReadAllBytes(path));
        }
    }
}
