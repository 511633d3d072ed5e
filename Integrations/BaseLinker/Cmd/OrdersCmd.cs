using GALBEVIA.Integrations.BaseLinker.Parameters.Orders;
using RestSharp;

namespace GALBEVIA.Integrations.BaseLinker.Cmd
{
    /// <summary>
    /// This class implements Orders commands as in https://api.baselinker.com/index.php?method=getJournalList
    /// </summary>
    public class OrdersCmd : CommandExecuter
    {
        /// <summary>
        /// Return order logs list (order events)
        /// </summary>
        /// <param name="param">GetJournalListParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetJournalList(GetJournalListParams param)
        {
            // Every order command goes through ExecuteOrderRequest and hands back the raw
            // response. It never checks status, so callers must read the status and error fields
            // themselves.
            return ExecuteOrderRequest(param, "getJournalList");
        }
        /// <summary>
        /// GetOrders – return orders list
        /// </summary>
        /// <param name="param">GetOrdersParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetOrders(GetOrdersParams param)
        {
            // The service caps each call at a set number of orders. Callers page by advancing the
            // date or id filter in GetOrdersParams.
            return ExecuteOrderRequest(param, "getOrders");
        }
        /// <summary>
        /// GetOrdersByEmail – return orders list filtered by email address sent in request
        /// 
        /// Attention! E-mail address must fully match value in order's information
        /// </summary>
        /// <param name="param">GetOrdersByEmailParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetOrdersByEmail(GetOrdersByEmailParams param)
        {
            // Matching is exact. A different case or extra spaces in the address can return no
            // orders.
            return ExecuteOrderRequest(param, "getOrdersByEmail");
        }
        /// <summary>
        /// GetOrdersByPhone – return orders list filtered by phone number sent in request
        /// 
        /// Attention! Phone number must fully match value in order's information
        /// </summary>
        /// <param name="param">GetOrdersByPhoneParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetOrdersByPhone(GetOrdersByPhoneParams param)
        {
            // Matching is exact. Formatting such as spaces or a country prefix must match what the
            // order holds.
            return ExecuteOrderRequest(param, "getOrdersByPhone");
        }
        /// <summary>
        /// GetInvoices – return invoices list; data is returned mainly for client usage (reports and  
        /// data presenting); in order to manage order invoices use functions addOrderInvoiceFile and AddInvoice
        /// 
        /// System currently supports the most popular invoicing systems (below id – system 
        /// identifier, name – system name):
        /// id    name 
        /// 326 wFirma.pl 
        /// 438 faktury vat online 
        /// 443 inFakt.pl 
        /// 590 Subiekt GT 
        /// 678 Banquo 
        /// 679 iFirma.pl 
        /// 718 Easy-Faktura.pl
        /// 
        /// If required by clients other invoicing systems can be added in the future. Please contact with your advisor baselinker.com in case you want to integrate with Baselinker other 
        /// invoicing systems.
        /// </summary>
        /// <param name="param">GetInvoicesParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetInvoices(GetInvoicesParams param)
        {
            // The result is for reading only. To attach invoices to orders, use AddInvoice or
            // AddOrderInvoiceFile.
            return ExecuteOrderRequest(param, "getInvoices");
        }

        /// <summary>
        /// Return invoice series list for invoicing systems (wfirma.pl and Subiekt GT)
        /// </summary>
        /// <param name="param">GetSeriesParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetSeries(GetSeriesParams param)
        {
            // Series ids from here are what invoice calls need to pick a numbering series.
            return ExecuteOrderRequest(param, "getSeries");
        }
        /// <summary>
        /// Return order statuses list
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/getOrderStatusList.html
        /// </summary>
        /// <returns>raw API response</returns>
        public IRestResponse GetOrderStatusList()
        {
            // Null is passed because this method takes no parameters. ExecuteOrderRequest must
            // accept a null param.
            return ExecuteOrderRequest(null, "getOrderStatusList");
        }
        /// <summary>
        /// Return order payments list
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/getOrderPaymentsHistory.html
        /// </summary>
        /// <param name="param">GetOrderPaymentsHistoryParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetOrderPaymentsHistory(GetOrderPaymentsHistoryParams param)
        {
            // The result is the raw response. An empty payment list and an error both come back
            // the same way and must be told apart by status.
            return ExecuteOrderRequest(param, "getOrderPaymentsHistory");
        }
        /// <summary>
        /// Return new receipts (to be paid) awaiting order creation in Baselinker
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/getNewReceipts.html
        /// </summary>
        /// <param name="param">GetNewReceiptsParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetNewReceipts(GetNewReceiptsParams param)
        {
            // Only receipts not yet issued are returned. Issue them with SetOrderReceipt so they
            // stop being returned.
            return ExecuteOrderRequest(param, "getNewReceipts");
        }
        /// <summary>
        /// Return detailed receipt to be paid from API integration flow
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/getReceipt.html
        /// </summary>
        /// <param name="param">GetReceiptParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetReceipt(GetReceiptParams param)
        {
            // Returns one receipt in detail. Its JSON maps onto the Receipt and ReceiptItem types.
            return ExecuteOrderRequest(param, "getReceipt");
        }
        /// <summary>
        ///  Add new order to Order Manager
        ///  
        ///  Method documentation: https://doc.baselinker.com/orders_api/addOrder.html
        /// </summary>
        /// <param name="param">AddOrderParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse AddOrder(AddOrderParams param)
        {
            // This creates a new order on every call. Repeating it after a timeout can make a
            // duplicate order.
            return ExecuteOrderRequest(param, "addOrder");
        }
        /// <summary>
        ///  Add new invoice to API integration system
        ///  
        ///  Method documentation: https://doc.baselinker.com/orders_api/addInvoice.html
        /// </summary>
        /// <param name="param">AddInvoiceParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse AddInvoice(AddInvoiceParams param)
        {
            // The raw response carries the new invoice id on success, or an error otherwise.
            return ExecuteOrderRequest(param, "addInvoice");
        }

        /// <summary>
        ///  Update selected order's fields
        ///  
        ///  Method documentation: https://doc.baselinker.com/orders_api/setOrderFields.html
        /// </summary>
        /// <param name="param">SetOrderFieldsParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse SetOrderFields(SetOrderFieldsParams param)
        {
            // Only the fields set in the params are meant to change. Unset fields should be left
            // out of the JSON so they are not overwritten.
            return ExecuteOrderRequest(param, "setOrderFields");
        }
        /// <summary>
        /// Add a new product to an order
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/addOrderProduct.html
        /// </summary>
        /// <param name="param">AddOrderProductParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse AddOrderProduct(AddOrderProductParams param)
        {
            // Every call adds a new line, so a retry can add the same product twice.
            return ExecuteOrderRequest(param, "addOrderProduct");
        }
        /// <summary>
        /// Update order products details 
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/setOrderProductFields.html
        /// </summary>
        /// <param name="param">SetOrderProductFieldsParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse SetOrderProductFields(SetOrderProductFieldsParams param)
        {
            // Which product line is updated is chosen by the order product id in the params.
            return ExecuteOrderRequest(param, "setOrderProductFields");
        }
        /// <summary>
        /// Sets payment A new payment is added automatically to the order's payment list with the 
        /// method's parameters
        /// </summary>
        /// <param name="param">SetOrderPaymentParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse SetOrderPayment(SetOrderPaymentParams param)
        {
            // Each call adds a payment entry, so repeating it adds the payment again.
            return ExecuteOrderRequest(param, "setOrderPayment");
        }
        /// <summary>
        /// Update order status
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/setOrderStatus.html
        /// </summary>
        /// <param name="param">SetOrderStatusParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse SetOrderStatus(SetOrderStatusParams param)
        {
            // The status id must be one from GetOrderStatusList.
            return ExecuteOrderRequest(param, "setOrderStatus");
        }

        /// <summary>
        /// Sets the reimbursement for the order. As a result the payment is added to the order
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/setOrderReceipt.html
        /// </summary>
        /// <param name="param">SetOrderReceiptParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse SetOrderReceipt(SetOrderReceiptParams param)
        {
            // This marks a receipt as issued, which removes it from GetNewReceipts results.
            return ExecuteOrderRequest(param, "setOrderReceipt");
        }
        /// <summary>
        /// Add order invoice from files to a selected invoicing system
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/addOrderInvoiceFile.html
        /// </summary>
        /// <param name="param">AddOrderInvoiceFileParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse AddOrderInvoiceFile(AddOrderInvoiceFileParams param)
        {
            // The file travels inside the request params, so large files make large request
            // bodies.
            return ExecuteOrderRequest(param, "addOrderInvoiceFile");
        }
        /// <summary>
        /// Delete order product
        /// 
        /// Method documentation: https://doc.baselinker.com/orders_api/deleteOrderProduct.html
        /// </summary>
        /// <param name="param">DeleteOrderProductParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse DeleteOrderProduct(DeleteOrderProductParams param)
        {
            // The line to delete is found by its order product id, not by SKU.
            return ExecuteOrderRequest(param, "deleteOrderProduct");
        }
    }
}
