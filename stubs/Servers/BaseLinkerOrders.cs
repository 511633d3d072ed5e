// Stand-in for the BaseLinker API (connector), order methods: orders, statuses, the journal of
// order events, invoices and receipts. Orders, invoices and receipts are kept in memory, created
// through these methods; the statuses and numbering series are the stand-in account's setup.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Servers
{
    partial class BaseLinkerApi
    {
        /// <summary>
        /// Status ids 1 to 3 are the only ones addOrder and setOrderStatus accept here, since both
        /// check against this list, while a BaseLinker account can define its own statuses with
        /// other ids.
        /// </summary>
        static readonly JArray OrderStatuses = JArray.FromObject(new[]
        {
            new { id = 1, name = "Nowe zamówienia", name_for_customer = "Zamówienie przyjęte", color = "#5cb85c" },
            new { id = 2, name = "W realizacji", name_for_customer = "W realizacji", color = "#f0ad4e" },
            new { id = 3, name = "Wysłane", name_for_customer = "Wysłane", color = "#0275d8" },
        });

        static readonly JArray Series = JArray.FromObject(new[]
        {
            new { id = 1, type = "INVOICE", name = "Faktury", format = "FV/%N/%M/%Y" },
            new { id = 2, type = "RECEIPT", name = "Paragony", format = "PAR/%N/%M/%Y" },
        });

        /// <summary>
        /// Only these five codes get a country name here, and any other code is copied as it stands
        /// into the delivery_country or invoice_country field, while BaseLinker also gives names
        /// for countries outside this list.
        /// </summary>
        static readonly Dictionary<string, string> CountryNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["PL"] = "Polska", ["DE"] = "Niemcy", ["CZ"] = "Czechy", ["SK"] = "Słowacja", ["GB"] = "Wielka Brytania",
        };

        readonly List<JObject> orders = new List<JObject>();
        readonly List<JObject> journal = new List<JObject>();
        readonly List<JObject> invoices = new List<JObject>();
        readonly List<JObject> receipts = new List<JObject>();
        readonly Dictionary<int, int> seriesCounters = new Dictionary<int, int>();

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>A timestamp as the client sends it (whole or fractional seconds).</summary>
        static long? Stamp(JToken token) =>
            token == null || token.Type == JTokenType.Null ? (long?)null : (long)Math.Floor(token.Value<double>());

        static int? Int(JToken token) =>
            token == null || token.Type == JTokenType.Null || token.ToString() == "" ? (int?)null : token.Value<int>();

        static string Flag(JToken token) => token != null && token.Type != JTokenType.Null && token.Value<bool>() ? "1" : "0";

        JObject Order(int orderId) =>
            orders.FirstOrDefault(o => (int)o["order_id"] == orderId) ?? throw new ApiError("ERROR_ORDER_NOT_FOUND", "Order not found: " + orderId);

        void Log(int orderId, int logType, int objectId) =>
            journal.Add(new JObject { ["log_id"] = journal.Count + 1, ["order_id"] = orderId, ["log_type"] = logType, ["object_id"] = objectId, ["date"] = Now });

        static readonly string[] OrderTextFields =
        {
            "currency", "payment_method", "user_comments", "admin_comments", "email", "phone", "user_login",
            "delivery_method", "delivery_fullname", "delivery_company", "delivery_address", "delivery_postcode",
            "delivery_city", "delivery_country_code", "delivery_point_id", "delivery_point_name", "delivery_point_address",
            "delivery_point_postcode", "delivery_point_city", "invoice_fullname", "invoice_company", "invoice_nip",
            "invoice_address", "invoice_postcode", "invoice_city", "invoice_country_code", "extra_field_1", "extra_field_2",
        };

        /// <summary>Copies the given order fields; booleans are kept as "0"/"1" and country names follow the codes.</summary>
        static void SetOrderData(JObject order, JObject parameters)
        {
            foreach (var field in OrderTextFields.Where(f => parameters[f] != null && parameters[f].Type != JTokenType.Null))
                order[field] = parameters[field].ToString();
            foreach (var field in new[] { "payment_method_cod", "want_invoice" }.Where(f => parameters[f] != null && parameters[f].Type != JTokenType.Null))
                order[field] = Flag(parameters[field]);
            if (parameters["delivery_price"] != null && parameters["delivery_price"].Type != JTokenType.Null)
                order["delivery_price"] = parameters["delivery_price"].Value<decimal>();
            foreach (var field in new[] { "pick_state", "pack_state" }.Where(f => parameters[f] != null && parameters[f].Type != JTokenType.Null))
                order[field] = parameters[field].Value<int>() != 0;
            foreach (var prefix in new[] { "delivery", "invoice" })
                order[prefix + "_country"] = CountryNames.TryGetValue((string)order[prefix + "_country_code"] ?? "", out var name) ? name : (string)order[prefix + "_country_code"] ?? "";
        }

        static decimal Total(JObject order) =>
            (decimal)order["delivery_price"] + order["products"].Sum(p => (decimal)p["price_brutto"] * (int)p["quantity"]);

        JObject addOrder(JObject parameters)
        {
            var statusId = Int(parameters["order_status_id"]) ?? 1;
            if (!OrderStatuses.Any(s => (int)s["id"] == statusId))
                throw new ApiError("ERROR_STATUS_ID", "Unknown order status: " + statusId);
            var id = NewId(orders.Count == 0 ? 0 : orders.Max(o => (int)o["order_id"]));
            var dateAdd = Stamp(parameters["date_add"]) is long d && d > 0 ? d : Now;
            var order = new JObject
            {
                ["order_id"] = id, ["shop_order_id"] = 0, ["external_order_id"] = "", ["order_source"] = "personal", ["order_source_id"] = 0,
                ["order_status_id"] = statusId, ["confirmed"] = true, ["date_confirmed"] = dateAdd, ["date_add"] = dateAdd, ["date_in_status"] = dateAdd,
                ["delivery_price"] = 0m, ["payment_method_cod"] = "0", ["want_invoice"] = "0", ["pick_state"] = false, ["pack_state"] = false,
            };
            foreach (var field in OrderTextFields)
                order[field] = "";
            SetOrderData(order, parameters);
            var products = new JArray();
            foreach (JObject p in parameters["products"] as JArray ?? new JArray())
            {
                var product = new JObject
                {
                    ["storage"] = (string)p["storage"] ?? "db", ["storage_id"] = (string)p["storage_id"] ?? "0", ["order_product_id"] = (id * 100 + products.Count + 1).ToString(),
                    ["product_id"] = (string)p["product_id"] ?? "", ["variant_id"] = (string)p["variant_id"] ?? "0", ["name"] = (string)p["name"] ?? "",
                    ["sku"] = (string)p["sku"] ?? "", ["ean"] = (string)p["ean"] ?? "", ["auction_id"] = "", ["attributes"] = (string)p["attributes"] ?? "",
                    ["price_brutto"] = (decimal?)p["price_brutto"] ?? 0m, ["tax_rate"] = (int?)p["tax_rate"] ?? 23, ["quantity"] = (int?)p["quantity"] ?? 1, ["weight"] = (decimal?)p["weight"] ?? 0m,
                };
                products.Add(product);
            }
            order["products"] = products;
            order["payment_done"] = parameters["paid"] != null && parameters["paid"].Value<bool>() ? Total(order) : 0m;
            orders.Add(order);
            Log(id, 1, 0);
            if (order["want_invoice"].ToString() == "0")
                receipts.Add(new JObject { ["receipt_id"] = receipts.Count + 1, ["series_id"] = 2, ["receipt_full_nr"] = "", ["order_id"] = id, ["date_add"] = Now });
            return new JObject { ["order_id"] = id };
        }

        /// <summary>Orders by id from id_from (or dates from date_from/date_confirmed_from), 100 a page; unconfirmed only when asked.</summary>
        JObject getOrders(JObject parameters)
        {
            IEnumerable<JObject> found = orders;
            if (Int(parameters["order_id"]) is int orderId)
                found = found.Where(o => (int)o["order_id"] == orderId);
            if (Int(parameters["id_from"]) is int idFrom)
                found = found.Where(o => (int)o["order_id"] >= idFrom);
            if (Stamp(parameters["date_from"]) is long dateFrom)
                found = found.Where(o => (long)o["date_add"] >= dateFrom);
            if (Stamp(parameters["date_confirmed_from"]) is long confirmedFrom)
                found = found.Where(o => (long)o["date_confirmed"] >= confirmedFrom);
            if (Int(parameters["status_id"]) is int statusId)
                found = found.Where(o => (int)o["order_status_id"] == statusId);
            if ((string)parameters["filter_email"] is string email)
                found = found.Where(o => (string)o["email"] == email);
            if (!(parameters["get_unconfirmed_orders"]?.Value<bool>() ?? false))
                found = found.Where(o => (bool)o["confirmed"]);
            return new JObject { ["orders"] = new JArray(found.OrderBy(o => (int)o["order_id"]).Take(100).Select(o => o.DeepClone())) };
        }

        JObject getOrderStatusList(JObject parameters) => new JObject { ["statuses"] = OrderStatuses.DeepClone() };

        JObject setOrderStatus(JObject parameters)
        {
            var order = Order(Int(parameters["order_id"]) ?? 0);
            var statusId = Int(parameters["status_id"]) ?? 0;
            if (!OrderStatuses.Any(s => (int)s["id"] == statusId))
                throw new ApiError("ERROR_STATUS_ID", "Unknown order status: " + statusId);
            order["order_status_id"] = statusId;
            order["date_in_status"] = Now;
            Log((int)order["order_id"], 18, statusId);
            return new JObject();
        }

        JObject setOrderFields(JObject parameters)
        {
            var order = Order(Int(parameters["order_id"]) ?? 0);
            foreach (var field in new[] { "extra_field_1", "extra_field_2" })
                if ((string)parameters[field] is string value && value.Length > 50)
                    throw new ApiError("ERROR_FIELD_LENGTH", field + " is longer than 50 characters");
            SetOrderData(order, parameters);
            Log((int)order["order_id"], 16, 0);
            return new JObject();
        }

        /// <summary>Events after last_log_id, optionally of the given types or order, 100 at a time.</summary>
        JObject getJournalList(JObject parameters)
        {
            var lastLogId = Int(parameters["last_log_id"]) ?? 0;
            var types = (parameters["logs_types"] as JArray)?.Select(t => (int)t).ToList();
            var orderId = Int(parameters["order_id"]);
            var logs = journal.Where(l => (int)l["log_id"] > lastLogId && (types == null || types.Contains((int)l["log_type"]))
                && (orderId == null || (int)l["order_id"] == orderId));
            return new JObject { ["logs"] = new JArray(logs.Take(100).Select(l => l.DeepClone())) };
        }

        JObject getSeries(JObject parameters) => new JObject { ["series"] = Series.DeepClone() };

        /// <summary>Issues an invoice for the order in an INVOICE series, numbered by the series' format.</summary>
        JObject addInvoice(JObject parameters)
        {
            var order = Order(Int(parameters["order_id"]) ?? 0);
            var seriesId = Int(parameters["series_id"]) ?? 0;
            var series = Series.FirstOrDefault(s => (int)s["id"] == seriesId && (string)s["type"] == "INVOICE")
                ?? throw new ApiError("ERROR_SERIES_ID", "Unknown invoice series: " + seriesId);
            seriesCounters[seriesId] = (seriesCounters.TryGetValue(seriesId, out var n) ? n : 0) + 1;
            var today = DateTime.Today;
            var items = new JArray(order["products"].Select(p => new JObject
            {
                ["name"] = p["name"], ["sku"] = p["sku"], ["ean"] = p["ean"], ["price_brutto"] = p["price_brutto"], ["tax_rate"] = p["tax_rate"], ["quantity"] = p["quantity"],
                ["price_netto"] = Math.Round((decimal)p["price_brutto"] * 100 / (100 + Math.Max(0, (int)p["tax_rate"])), 2),
            }));
            var invoice = new JObject
            {
                ["invoice_id"] = invoices.Count + 1, ["order_id"] = order["order_id"], ["series_id"] = seriesId, ["type"] = "normal",
                ["number"] = ((string)series["format"]).Replace("%N", seriesCounters[seriesId].ToString()).Replace("%M", today.Month.ToString("00")).Replace("%Y", today.Year.ToString()),
                ["sub_id"] = seriesCounters[seriesId], ["month"] = today.Month, ["year"] = today.Year, ["postfix"] = "",
                ["date_add"] = Now, ["date_sell"] = order["date_add"], ["date_pay_to"] = Now + 14 * 86400, ["currency"] = order["currency"],
                ["total_price_brutto"] = Total(order), ["total_price_netto"] = order["delivery_price"].Value<decimal>() + items.Sum(i => (decimal)i["price_netto"] * (int)i["quantity"]),
                ["payment"] = order["payment_method"], ["additional_info"] = "", ["invoice_fullname"] = order["invoice_fullname"], ["invoice_company"] = order["invoice_company"],
                ["invoice_nip"] = order["invoice_nip"], ["invoice_address"] = order["invoice_address"], ["invoice_postcode"] = order["invoice_postcode"],
                ["invoice_city"] = order["invoice_city"], ["invoice_country"] = order["invoice_country"], ["invoice_country_code"] = order["invoice_country_code"],
                ["seller"] = "", ["correcting_to_invoice_id"] = 0, ["correcting_reason"] = "", ["correcting_items"] = false, ["correcting_data"] = false,
                ["external_invoice_number"] = "", ["exchange_currency"] = "", ["exchange_rate"] = null, ["exchange_date"] = "", ["exchange_info"] = "", ["external_id"] = 0,
                ["items"] = items,
            };
            invoices.Add(invoice);
            Log((int)order["order_id"], 7, (int)invoice["invoice_id"]);
            return new JObject { ["invoice_id"] = invoice["invoice_id"] };
        }

        JObject getInvoices(JObject parameters)
        {
            IEnumerable<JObject> found = invoices;
            if (parameters["get_external_invoices"]?.Type == JTokenType.Boolean && !(bool)parameters["get_external_invoices"])
                found = found.Where(i => (string)i["external_invoice_number"] == "");
            if (Int(parameters["invoice_id"]) is int invoiceId)
                found = found.Where(i => (int)i["invoice_id"] == invoiceId);
            if (Int(parameters["order_id"]) is int orderId)
                found = found.Where(i => (int)i["order_id"] == orderId);
            if (Stamp(parameters["date_from"]) is long dateFrom)
                found = found.Where(i => (long)i["date_add"] >= dateFrom);
            if (Int(parameters["id_from"]) is int idFrom)
                found = found.Where(i => (int)i["invoice_id"] >= idFrom);
            if (Int(parameters["series_id"]) is int seriesId)
                found = found.Where(i => (int)i["series_id"] == seriesId);
            return new JObject { ["invoices"] = new JArray(found.Take(100).Select(i => i.DeepClone())) };
        }

        /// <summary>Attaches the invoice's file ("data:" and base64 content) and its number in the outside system.</summary>
        JObject addOrderInvoiceFile(JObject parameters)
        {
            var invoiceId = Int(parameters["invoice_id"]) ?? 0;
            var invoice = invoices.FirstOrDefault(i => (int)i["invoice_id"] == invoiceId) ?? throw new ApiError("ERROR_INVOICE_NOT_FOUND", "Invoice not found: " + invoiceId);
            var file = (string)parameters["file"] ?? "";
            byte[] content;
            try { content = Convert.FromBase64String(file.StartsWith("data:") ? file.Substring(5) : "?"); }
            catch (FormatException) { throw new ApiError("ERROR_FILE", "The file must be \"data:\" followed by base64 content"); }
            if (content.Length == 0)
                throw new ApiError("ERROR_FILE", "The file is empty");
            invoice["file_size"] = content.Length;
            invoice["external_invoice_number"] = (string)parameters["external_invoice_number"] ?? "";
            return new JObject();
        }

        JObject ReceiptData(JObject receipt)
        {
            var order = Order((int)receipt["order_id"]);
            var data = (JObject)receipt.DeepClone();
            data["payment_method"] = order["payment_method"];
            data["nip"] = order["invoice_nip"];
            data["products"] = new JArray(order["products"].Select(p => new JObject
            {
                ["name"] = p["name"], ["sku"] = p["sku"], ["ean"] = p["ean"], ["price_brutto"] = p["price_brutto"], ["tax_rate"] = p["tax_rate"], ["quantity"] = p["quantity"],
            }));
            return data;
        }

        /// <summary>Receipts of orders without an invoice that have not been printed yet.</summary>
        JObject getNewReceipts(JObject parameters)
        {
            var seriesId = Int(parameters["series_id"]);
            var found = receipts.Where(r => (string)r["receipt_full_nr"] == "" && (seriesId == null || (int)r["series_id"] == seriesId));
            return new JObject { ["orders"] = new JArray(found.Select(ReceiptData)) };
        }

        JObject getReceipt(JObject parameters)
        {
            var receiptId = Int(parameters["receipt_id"]);
            var orderId = Int(parameters["order_id"]);
            var receipt = receipts.FirstOrDefault(r => receiptId != null ? (int)r["receipt_id"] == receiptId : (int)r["order_id"] == orderId)
                ?? throw new ApiError("ERROR_RECEIPT_NOT_FOUND", "Receipt not found");
            var data = ReceiptData(receipt);
            var order = Order((int)receipt["order_id"]);
            var date = DateTimeOffset.FromUnixTimeSeconds((long)receipt["date_add"]);
            data["year"] = date.Year;
            data["month"] = date.Month;
            data["sub_id"] = receipt["receipt_id"];
            data["currency"] = order["currency"];
            data["total_price_brutto"] = Total(order);
            data["external_receipt_number"] = receipt["receipt_full_nr"];
            data["exchange_currency"] = "";
            data["exchange_rate"] = 1m;
            data["exchange_date"] = "";
            data["exchange_info"] = "";
            data["items"] = data["products"];
            data.Remove("products");
            return data;
        }

        /// <summary>Marks the receipt printed under the given number, unless the printer failed.</summary>
        JObject setOrderReceipt(JObject parameters)
        {
            var receiptId = Int(parameters["receipt_id"]) ?? 0;
            var receipt = receipts.FirstOrDefault(r => (int)r["receipt_id"] == receiptId) ?? throw new ApiError("ERROR_RECEIPT_NOT_FOUND", "Receipt not found: " + receiptId);
            if (parameters["printer_error"]?.Value<bool>() ?? false)
                return new JObject();
            receipt["receipt_full_nr"] = (string)parameters["receipt_nr"] ?? "";
            receipt["date_add"] = Stamp(parameters["date"]) ?? Now;
            Log((int)receipt["order_id"], 8, receiptId);
            return new JObject();
        }
    }
}
