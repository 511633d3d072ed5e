/*
 * Wraps the remote order API and turns fetched orders into local reservations. Every remote call
 * goes through OrdersCmd or ProductsCmd and is checked twice: first the HTTP status, then the
 * Status field of the deserialized JSON. The outcome comes back through an out string error or a
 * returned list of OrderProcessingDetails. The main path runs from CreateReservations to
 * SetOrderProductArticleIds, which maps each order line to a local article and adds a
 * delivery-cost line, and then to CreateReservation for each order. CreateReservation finds or
 * creates the contractor, creates the reservation, stores the document numbers and writes the RZ
 * number into the order's ExtraField1. Instances share the static OrderStatusList cache and the
 * ConfigCommon settings, and config must be loaded before any remote call.
 */
using AutoMapper;
using SelroTro.MotoCls.Common.CountryCodes;
using SelroTro.MotoCls.Models.Contractor;
using SelroTro.MotoCls.Models.Entities;
using SelroTro.MotoDB.MessagesLog;
using SelroTro.MotoDB.Online;
using SelroTro.ObiektyDanych;
using SelroTro.ProfiBiznesWS;
using SelroTro.UslugiZewnetrzne.NadrzednoscFilii;
using SelroTro.UslugiZewnetrzne.NadrzednoscFilii.Services.Source;
using GALBEVIA.Integrations.BaseLinker.Cmd;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Enties;
using GALBEVIA.Integrations.BaseLinker.Entities;
using GALBEVIA.Integrations.BaseLinker.Helpers;
using GALBEVIA.Integrations.BaseLinker.Parameters.Orders;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products;
using GALBEVIA.Integrations.BaseLinker.Responses.Orders;
using GALBEVIA.Integrations.BaseLinker.Responses.Products;
using GALBEVIA.Integrations.BaseLinker.Services.Config;
using GALBEVIA.Integrations.BaseLinker.Services.Service;
using GALBEVIA.ECommerce.Common.Enums;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelroTro.Zwrotnica;

namespace GALBEVIA.Integrations.BaseLinker.Services.Service
{
    /// <summary>
    /// Each instance builds its own mapper, logger and handlers in the constructor. Callers such as
    /// GetDocumentSpAndUpdateBLInfoIfRequired create a new instance per call, so each of those
    /// calls pays the full constructor cost.
    /// </summary>
    public class OrdersService
    {
        /// <summary>
        /// Built once per instance from a single mapper profile. It is shared by externalService
        /// and by the online purchase facade used in ZamowTowarWFiliiNadrzednejLubMP.
        /// </summary>
        private IMapper Mapper;
        /// <summary>
        /// Created in the constructor with Mapper and passed, together with protocolProvider, into
        /// the purchase command handler.
        /// </summary>
        private SelroTro.UslugiZewnetrzne.NadrzednoscFilii.Services.IExternalPurchaseSelroTroService externalService;
        private IInternetProtocolProvider protocolProvider;
        private List<string> _developer_tokens = new List<string> { "<DEVELOPER_TOKEN_1>", "<DEVELOPER_TOKEN_2>" };
        /// <summary>
        /// Get-only, so it can only be assigned in the constructor. It gets its own IPv4Provider
        /// instance, separate from protocolProvider.
        /// </summary>
        private IWebServiceLogger WebServiceLogger
        {
            get;
        }

        private readonly IBranchRepository _repo;
        private readonly PurchaseProductsOnlineCommandHandler _purchaseProductsOnlineCommandHandler;

        /// <summary>
        /// The order matters: config is loaded before the status list is requested, and the mapper
        /// and handlers are built only after the status check passes.
        /// </summary>
        public OrdersService()
        {
            LoadConfig();
            string retrieveOrderStatusListError = null;

            // The status list is fetched only while the static cache is null. Once filled, later
            // instances skip the remote call and retrieveOrderStatusListError stays null.
            if (GALBEVIA.Integrations.BaseLinker.Common.Statics.OrderStatusList.OrderStatuses == null)
                GALBEVIA.Integrations.BaseLinker.Common.Statics.OrderStatusList.OrderStatuses = GetOrderStatusList(out retrieveOrderStatusListError);

            // When the fetch fails, GetOrderStatusList returns null, so the cache stays null and
            // the next construction tries again. This constructor throws before any other field is
            // set.
            if (!string.IsNullOrWhiteSpace(retrieveOrderStatusListError))
            {
                throw new Exception("Error in OrdersService :" + retrieveOrderStatusListError);
            }
            Mapper = GetMapper();
            WebServiceLogger = new WebServiceLogger( new IPv4Provider());
            protocolProvider = new IPv4Provider();
            externalService = new SelroTro.UslugiZewnetrzne.ExternalPurchaseSelroTroService(Mapper);

            _purchaseProductsOnlineCommandHandler = new PurchaseProductsOnlineCommandHandler(WebServiceLogger, externalService, protocolProvider);
            _repo = new BranchRepository();


        }

        /// <summary>
        /// Returns the new remote OrderId on success. A non-200 response or a non-SUCCESS Status
        /// returns null, with error set by the matching ResponseHelper method.
        /// </summary>
        public int? AddOrder(Order order, out string error)
        {
            var addOrder = new AddOrderParams(order);

            var cmd = new OrdersCmd();

            error = null;
            var orderAddResult = cmd.AddOrder(addOrder);

            // A transport-level failure is checked first, because the body of a non-200 response
            // is not assumed to be a valid AddOrderResponse.
            if (orderAddResult.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(orderAddResult);
                return null;
            }

            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<AddOrderResponse>(orderAddResult.Content);

            if (response.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(orderAddResult);
                return null;
            }

            return response.OrderId;
        }

        /// <summary>
        /// Loads the config only once per process. CreateReservations repeats the same guard
        /// because it can run on an instance whose config was cleared in the meantime.
        /// </summary>
        private void LoadConfig()
        {
            if (!ConfigCommon.Loaded)
                ConfigLoader.Load();
        }

        /// <summary>
        /// Metoda która inicjalizuję instancje Automappera
        /// </summary>
        /// <returns>Automapper</returns>
        private IMapper GetMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.AddProfile<SelroTro.UslugiZewnetrzne.Profiles.UslugiZewnetrzneMapperProfile>();
            });

            return config.CreateMapper();
        }

        /// <summary>
        /// Requests one order by id. If the request succeeds but returns no orders, the result is
        /// null while error stays null, which lets a caller tell "not found" apart from a failure.
        /// </summary>
        public Order GetSingleOrder(int orderId, out string error)
        {
            var getOrdersParams = new GetOrdersParams(orderId);

            error = null;
            var ordersGetResult = new OrdersCmd().GetOrders(getOrdersParams);

            if (ordersGetResult.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(ordersGetResult);
                return null;
            }

            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<GetOrdersResponse>(ordersGetResult.Content);

            if (response.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(ordersGetResult);
                return null;
            }

            return response.Orders.FirstOrDefault();
        }
        /// <summary>
        /// Pages through the remote list by order id. The first request uses the date and status
        /// filters. Each later request starts from the highest OrderId collected so far, with the
        /// date filters dropped. The loop ends when a page adds nothing new or fails. Example: if
        /// the first page's highest OrderId is 1200, the next request uses orderIdFrom 1200. Orders
        /// that are already held are removed, and the rest are appended.
        /// </summary>
        public List<Order> GetOrders(DateTime? dateFrom, DateTime? dateConfirmationFrom, int? orderIdFrom, out string error, int? statusId, bool getUnconfirmed = false)
        {
            var allOrdersInDateRange = GetOrdersInternal(dateFrom, dateConfirmationFrom, orderIdFrom, out error, statusId, getUnconfirmed);
            if (allOrdersInDateRange == null)
                return null;
            // An empty first page skips the loop entirely, so an empty list comes back with error
            // null.
            int pobranoZamowienDlaPrzedzialu = allOrdersInDateRange.Count;
            while (pobranoZamowienDlaPrzedzialu != 0)
            {
                // A half-second pause between page requests limits how fast the remote API is
                // called.
                Thread.Sleep(500);
                // The maximum is taken over all accumulated orders, not just the last page, so a
                // page that arrives out of order cannot move the cursor backwards.
                int id_ostatnio = allOrdersInDateRange.OrderByDescending(o => o.OrderId).Select(o => o.OrderId).First();

                // When a later page fails, error is set to that page's error and the orders
                // fetched so far are returned.
                var otherOrdersInDateRange = GetOrdersInternal(null, null, id_ostatnio, out string pageError, statusId, getUnconfirmed);
                if (!string.IsNullOrEmpty(pageError))
                    error = pageError;
                // error already holds pageError at this point, so the caller gets the partial list
                // together with that error.
                if (otherOrdersInDateRange == null)
                    break;

                // Except drops orders equal to ones already held, and it also removes repeats
                // within the page. When no order is left, the count is 0 and the loop stops.
                otherOrdersInDateRange = otherOrdersInDateRange.Except(allOrdersInDateRange).ToList();
                pobranoZamowienDlaPrzedzialu = otherOrdersInDateRange.Count;
                allOrdersInDateRange.AddRange(otherOrdersInDateRange);
            }
            return allOrdersInDateRange;
        }
        /// <summary>
        /// Copies the sale document number into opn according to its kind, stores it, and pushes it
        /// to the order's ExtraField1. "F" fills the invoice fields and "G" fills the receipt
        /// fields. A doksp_id of 0 sends WZNumber instead. A null opn does nothing. Returns the
        /// error of the remote update, or null.
        /// </summary>
        public string GetDocumentSpAndUpdateBLInfoIfRequired(int doksp_id, OrderProcessingDocumentNumbers opn)
        {
            string error = null;
            if (opn == null)
            {
                return null;
            }

            if (doksp_id != 0)
            {
                // A Rodzaj other than "F" or "G" leaves opn unchanged. opn is still stored by
                // UpdateDocumentXExternal, but no remote field update is sent, so error stays
                // null.
                CLDokumentSp sp = CLDokumentSp.ZwrocDokumentSp(doksp_id);
                if (sp.Rodzaj == "F")
                {
                    opn.InvoiceNumber = sp.Numer;
                    opn.InvoiceNumberCreationDate = sp.DataWystawienia;
                }
                else if (sp.Rodzaj == "G")
                {
                    opn.ReceipeNumber = sp.Numer;
                    opn.ReceipeNumberCreationDate = sp.DataWystawienia;
                }

                // The document numbers are stored before being sent out, so the stored record
                // exists even if the remote update fails. The error from SetOrderFields is
                // returned to the caller.
                new ZWIntegrations().UpdateDocumentXExternal(opn);

                if(sp.Rodzaj == "F")
                {
                    // A new OrdersService is built for each push, so the constructor's config and
                    // status-cache checks run again here.
                    new OrdersService().SetOrderFields(Convert.ToInt32(opn.ExternalId), opn.InvoiceNumber, out error);
                }
                else if(sp.Rodzaj == "G")
                {
                    new OrdersService().SetOrderFields(Convert.ToInt32(opn.ExternalId), opn.ReceipeNumber, out error);
                }

            }
            else if (doksp_id == 0)
            {
                new ZWIntegrations().UpdateDocumentXExternal(opn);
                // With no sale document, the WZ number is the value written into ExtraField1.
                new OrdersService().SetOrderFields(Convert.ToInt32(opn.ExternalId), opn.WZNumber, out error); 
            }
           
            return error;
        }

        public List<ArticleBaseLinker> GetAllArticlesConnectedWithBaseLinker()
        {
            return new ZWIntegrations().GetAllArticlesConnectedWithBaseLinker().ToList();
        }

        /// <summary>
        /// TryToLinkArticlesForOrders uses this list to decide which order SKUs already have a
        /// local link, by comparing PrefixIndex with the SKU.
        /// </summary>
        public List<ArticleBaseLinker> GetAllBaseLinkerArticlesWithSKU()
        {
            return new ZWIntegrations().GetAllBaseLinkerArticlesWithSKU().ToList();
        }

        public void LinkArticlesForOrders(List<Order> orders)
        {   
                TryToLinkArticlesForOrders(orders);
        }

        /// <summary>
        /// Collects order lines whose SKU matches no PrefixIndex in the linked set, then looks up
        /// local article data for those SKUs. It links every line whose remote product data has a
        /// matching SKU, logs the rest, and reports both counts in modal message boxes, so the call
        /// waits for the user.
        /// </summary>
        private void TryToLinkArticlesForOrders(List<Order> orders)
        {
            List<ArticleToAdd> articlesToAddList = new List<ArticleToAdd>();
            List<string> articleskus = new List<string>();
            List<int> articlesId = new List<int>();

            var allBaseLinkerArticles = GetAllBaseLinkerArticlesWithSKU();

            foreach (Order order in orders)
            {
                foreach (OrderProduct product in order.Products)
                {
                    // The same SKU appearing in several orders or lines is added once per
                    // occurrence, so the lists can hold repeats.
                    if(allBaseLinkerArticles.Where(b => b.PrefixIndex == product.SKU).ToList().Count == 0)
                    {
                        articlesToAddList.Add(new ArticleToAdd { ProductId = product.ProductId, SKU = product.SKU });
                        articleskus.Add(product.SKU);
                        // Only non-empty ProductIds go to articlesId. That list can be shorter
                        // than articleskus, and it is only used for the remote product query.
                        if (product.ProductId != null && product.ProductId != "")
                        {
                            articlesId.Add(int.Parse(product.ProductId));

                        }
                    }
                }
            }

            List<string> articleData = new List<string>();

            // The loop below treats articleData[i] as the row for articlesToAddList[i], so it
            // relies on the lookup returning one row per SKU in the same order.
            var articleDataTable = new ZWArtykul().ZwrocDaneArtykulu(articleskus.ToArray());

            if (articleDataTable != null)
                articleData = articleDataTable.ToList();

            var productsDataParams = new GetProductsDataParams();
            productsDataParams.products_ids = articlesId.ToArray();

            var productDataResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<GetProductDataResponse>(new ProductsCmd().GetProductsData(productsDataParams).Content);



            for (int i = 0; i < articleData.Count(); i = i + 1)
            {
                // A row equal to "-2|-2" marks the article as not available, and no remote lookup
                // is made for it.
                if (articleData[i] == "-2|-2")
                {
                    articlesToAddList[i].IsAvailableInStorage = false;

                }
                else
                {
                    string[] articleElements = articleData[i].Split('|');
                    // The remote product is matched on the first two pipe-separated fields joined
                    // together. For example, a row starting "AB|100|" matches SKU "AB100". When
                    // nothing matches, FirstOrDefault gives a default pair whose Value is null, so
                    // control falls to the else branch.
                    var product = productDataResponse?.Products.Where(a => a.Value.SKU == articleElements[0] + articleElements[1]).FirstOrDefault().Value;
                    if (product != null)
                    {
                        // The ninth pipe-separated field is parsed as the local article id that
                        // gets linked to the remote product id and category.
                        int artId = int.Parse(articleElements[8]);


                        new ZWIntegrations().InsertOrUpdateArticle_BaseLinkerCommand(new ArticleBaseLinkerBase(artId, product.Id, product.CategoryId.ToString()), true);
                       
                        articlesToAddList[i].IsAvailableInStorage = true;
                    }
                    else
                    {                       
                        articlesToAddList[i].IsAvailableInStorage = false;
                    }
                }
            }
            // Unlinked items are written to the error log with all their SKUs in one message, and
            // only their count is shown to the user.
            var unlinkedArticles = articlesToAddList.Where(a => a.IsAvailableInStorage == false);
            if (unlinkedArticles.Any())
            {
                string stringOFArticles= "Nie udało się powiązać artykułów o poniższych kodach, ponieważ nie znajdują się w magazynie: ";
                foreach (var product in unlinkedArticles)
                {
                    stringOFArticles += product.SKU +" ";
                }
                LogService logService = new LogService();

                logService.ZapiszBlad("Baselinker - TryToLinkArticlesForOrders", stringOFArticles, null);
                System.Windows.Forms.MessageBox.Show($@"W {unlinkedArticles.Count()} przypadkach nie udało się powiązać artykułów, ponieważ nie znajdują się w magazynie. Szczegóły znajdziesz w logach.", @"Pozostały niepowiązane elementy",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            var linkedArticles = articlesToAddList.Where(a => a.IsAvailableInStorage == true);
            if (linkedArticles.Any())
            {
                System.Windows.Forms.MessageBox.Show($@"W {linkedArticles.Count()} przypadkach automatycznie powiązano artykuły.", @"Powiązano elementy",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Returns null together with an error when the request fails. GetOrders then returns null
        /// with that error.
        /// </summary>
        private List<Order> GetOrdersInternal(DateTime? dateFrom, DateTime? dateConfirmationFrom, int? orderIdFrom, out string error, int? statusId, bool getUnconfirmed = false)
        {
            // The id cursor and the date filters go into the constructor. The unconfirmed flag and
            // status filter are set afterwards, so every page request in GetOrders carries the
            // same status filter.
            var getOrdersParams = new GetOrdersParams(dateFrom, dateConfirmationFrom, orderIdFrom)
            {
                GetUnconfirmedOrders = getUnconfirmed,
                StatusId = statusId
            };

            error = null;
            var ordersGetResult = new OrdersCmd().GetOrders(getOrdersParams);

            if (ordersGetResult.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(ordersGetResult);
                return null;
            }

            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<GetOrdersResponse>(ordersGetResult.Content);

            if (response.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(ordersGetResult);
                return null;
            }

            // A successful response is copied into a new list, so GetOrders can append further
            // pages to it.
            return response.Orders.ToList();
        }

        /// <summary>
        /// Used by the constructor to fill the static status cache. It follows the same two-stage
        /// check as the other calls and returns null with error set on failure.
        /// </summary>
        public List<OrderStatus> GetOrderStatusList(out string error)
        {
            var result = new OrdersCmd().GetOrderStatusList();

            error = null;

            if (result.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(result);
                return null;
            }

            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<GetOrderStatusListResponse>(result.Content);

            if (response.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(result);
                return null;
            }

            return response.Statuses.ToList();
        }

        /// <summary>
        /// No value is returned. The caller learns of success only from error being null.
        /// </summary>
        public void SetOrderStatus(int orderId, int statusId, out string error)
        {
            var setOrder = new SetOrderStatusParams(statusId, orderId);

            var cmd = new OrdersCmd();

            error = null;
            var orderSetResult = cmd.SetOrderStatus(setOrder);

            if (orderSetResult.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(orderSetResult);
                return;
            }

            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<SetOrderStatusResponse>(orderSetResult.Content);

            if (response.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(orderSetResult);
                return;
            }
        }

        /// <summary>
        /// Writes only ExtraField1 on the remote order. The 50-character limit is checked before
        /// any request, so a 51-character number returns the Polish length error and nothing is
        /// sent.
        /// </summary>
        public void SetOrderFields(int orderID, string documentNumber, out string error)
        {
            error = null;
            var setOrder = new SetOrderFieldsParams(orderID);

            if (documentNumber.Length > 50)
            {
                error = "Nie można ustawić wartości dla następującego pola zamówienia:ExtraField1, przekroczono dozwoloną długość pola (50 znaków)";
                return;
            }

            setOrder.ExtraField1 = documentNumber;

            var cmd = new OrdersCmd();


            var orderSetResult = cmd.SetOrderFields(setOrder);

            if (orderSetResult.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(orderSetResult);
                return;
            }

            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<SetOrderFieldsResponse>(orderSetResult.Content);

            if (response.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(orderSetResult);
                return;
            }
        }

        /// <summary>
        /// Runs in two phases. First, any order that has a line with an empty ProductId is
        /// reported, and the method returns before any order is changed. Then the orders are
        /// processed in parallel, at most five at a time: each line gets its local ArticleId and
        /// the delivery line is appended. The result is null when every order was linked, or
        /// otherwise the list of per-order problems, which CreateReservations treats as a stop.
        /// </summary>
        public List<OrderProcessingDetails> SetOrderProductArticleIds(List<Order> orders)
        {
            var parallelOptions = new ParallelOptions
            {
                MaxDegreeOfParallelism = 5
            };
            List<OrderProcessingDetails> result = new List<OrderProcessingDetails>();

            foreach (var order in orders)
            {
                // Only string.Empty is caught here. A null ProductId passes this check.
                if (order.Products.Any(p => p.ProductId == string.Empty))
                {
                    var skus = order.Products.Where(p => p.ProductId == string.Empty).Select(p => p.SKU);
                    result.Add(new OrderProcessingDetails(order.OrderId, "Następujących produktów nie można powiązać z artykułami : SKU:" + string.Join(", SKU:", skus )));
                }
            }

            if (result.Count > 0)
                return result;

            Parallel.ForEach(orders, parallelOptions, (order) =>
            {
                if (order.Products == null)
                {
                    return;
                }

                // The product ids are made distinct because one remote product can appear on
                // several lines. The linked-article count is compared with this distinct count.
                int[] productIds = order.Products.Select(op => Convert.ToInt32(op.ProductId)).Distinct().ToArray();

                var linkedArticles = new ZWIntegrations().GetBaseLinkerArticlesForGivenProducts(productIds);

                // Only a count mismatch triggers the detailed check. When the counts match, every
                // id is taken to be linked.
                if (linkedArticles.Length != productIds.Length)
                {
                   var error = CheckOrderProductsLinked(productIds, linkedArticles, order);

                    if (!String.IsNullOrEmpty(error))
                    {
                        // result is a plain List shared by the parallel workers, so each add must
                        // hold the lock.
                        lock (result)
                        {
                            result.Add(new OrderProcessingDetails(order.OrderId, "Nie można powiązać produktów baseLinker z artykułami :\n" + error));
                        }
                        return;
                    }
                }

                foreach (var orderProduct in order.Products)
                {
                    // Single throws when zero or more than one linked article has the trimmed
                    // ProductId. Inside Parallel.ForEach, such exceptions reach the caller wrapped
                    // in an AggregateException.
                    orderProduct.ArticleId = linkedArticles.Where(abl => abl.ProductId == orderProduct.ProductId.Trim()).Select(abl => abl.ArtId).Single();
                }

                // This runs after ArticleId is assigned, so the delivery line added here keeps the
                // ArticleId it was built with and is not looked up.
                AddDeliveryServicePrice(order);
            });

            if (result.Count > 0)
                return result;

            return null;
        }

        /// <summary>
        /// Active only when DeliveryCostArticleId is neither -1 nor 0. Example: with DeliveryPrice
        /// 15.00, one OrderProduct built from that article at 15.00 is appended. A price of zero
        /// adds no line, although the article is still fetched.
        /// </summary>
        private void AddDeliveryServicePrice(Order order)
        {
            if (ConfigCommon.DeliveryCostArticleId != -1 && ConfigCommon.DeliveryCostArticleId != 0)
            {
                var deliveryCostArticle = new ZWIntegrations().GetSimpleArticle(ConfigCommon.DeliveryCostArticleId);

                var products = order.Products.ToList();
                if (order.DeliveryPrice != decimal.Zero)
                    products.Add(new OrderProduct(deliveryCostArticle, order.DeliveryPrice));
                // Products is replaced by a new array. CreateReservations later removes lines with
                // this article id after each reservation.
                order.Products = products.ToArray();
            }

        }

        /// <summary>
        /// Builds one line for each product id that has no matching article, using the first SKU
        /// found for that id. It returns an empty string when all ids were found, and the caller
        /// then continues with the assignment.
        /// </summary>
        private string CheckOrderProductsLinked(int[] productIds, ArticleBaseLinker[] articles, Order order)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var productId in productIds)
            {
                if (!articles.Any(x => x.ProductId == productId.ToString()))
                {
                    sb.AppendLine($"Identyfikator produktu BaseLinker:{productId} ,SKU: {order.Products.Where(op => Convert.ToInt32(op.ProductId) == productId).Select(op => op.SKU).FirstOrDefault()}");

                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Linking problems for any order stop the whole batch before a single reservation is made.
        /// Otherwise orders are processed one at a time, and the returned list can contain null
        /// entries where CreateReservation found an existing reservation.
        /// </summary>
        public List<OrderProcessingDetails> CreateReservations(List<Order> orders, int login_id)
        {
            if (!ConfigCommon.Loaded)
                ConfigLoader.Load();

            var linkingErrors = SetOrderProductArticleIds(orders);

            if (linkingErrors != null)
            {
                return linkingErrors;
            }

            List<OrderProcessingDetails> result = new List<OrderProcessingDetails>();

            foreach (var order in orders)
            {
                var createResult = CreateReservation(order, ConfigCommon.ContractorId, ConfigCommon.DeliveryCostArticleId);
                result.Add(createResult);
                // Pending items in a created reservation trigger an order from the parent branch
                // or the online supplier, once per order.
                if (createResult != null && createResult.CzyOczekujaca)
                {
                    ZamowTowarWFiliiNadrzednejLubMP(createResult.Zamowienie, login_id);
                }
                // Removes the delivery-cost lines so the caller's orders return to their original
                // products. Any line already using that article id is removed as well.
                if (ConfigCommon.DeliveryCostArticleId != -1 && ConfigCommon.DeliveryCostArticleId != 0)
                {
                    var deliveryCostArticle = new ZWIntegrations().GetSimpleArticle(ConfigCommon.DeliveryCostArticleId);
                    order.Products = order.Products.Where(x => x.ArticleId != deliveryCostArticle.Id).ToArray();
                }
            }
            return result;
        }

        /// <summary>
        /// Does nothing unless automatic ordering is switched on. Otherwise it builds one
        /// "code|quantity|F" entry per pending item, adds a final "GUID|&lt;new guid&gt;|G" entry,
        /// and places the purchase with the supplier found for the technical contractor's branch.
        /// </summary>
        private void ZamowTowarWFiliiNadrzednejLubMP(List<PendingOrder> zamowienia, int login_id)
        {
            ZWInne zwi = new ZWInne();
            if (zwi.SprawdzAutomatyczneZamawianieBL())
            {
                ZWZamowienie zwz = new ZWZamowienie();
                ZWArtykul zwa = new ZWArtykul();
                var oodata = GetContrIdTechAndBranch();
                List<string> products = new List<string>();
                foreach (PendingOrder zam in zamowienia)
                {
                    CLArtykul art = new CLArtykul(zwa.ZwrocArtykul(zam.ArtId, -1, -1, true, 1, true).Split('|'));
                    products.Add(art.Prefiks + art.Indeks + "|" + zam.Ilosc + "|" + "F");
                }
                products.Add("GUID" + "|" + Guid.NewGuid().ToString() + "|" + "G");

                // Only the first supplier row for the branch is used.
                CLDostawcaOnLine dol = new CLDostawcaOnLine(zwz.ZwrocDostawceMPF(oodata.FiliaId).Rows[0]);

                new PurchaseProductOnlineFacade().PurchaseproductOnline(
                    Mapper,
                    WebServiceLogger,
                    dol.NrFiks,
                    dol.NrMotonet,
                    products,
                    "127.0.0.1",
                    oodata,
                    login_id
                    );

            }
        }

        /// <summary>
        /// Reads the technical contractor set in ConfigCommon.ContractorId, takes its branch and
        /// contractor ids from the first row, and checks whether that branch is a parent branch. It
        /// always marks the data as coming from this integration.
        /// </summary>
        private OutsideOrderData GetContrIdTechAndBranch()
        {
            ZWKontrahent zwk = new ZWKontrahent();
            ZWInne zwInne = new ZWInne();
            var oodata = new OutsideOrderData();

            var dataRow = zwk.ZaladujKontrahenta(ConfigCommon.ContractorId).Rows[0];
            oodata.FiliaId = Int32.Parse(dataRow["filia_id"].ToString());
            oodata.KontrId = Int32.Parse(dataRow["kontr_id"].ToString());
            oodata.CzyFiliaJestNadrzedna = zwInne.CzyFiliaJestNadrzedna(oodata.FiliaId);
            oodata.CzyBaselinker = true;
            return oodata;
        }

        /// <summary>
        /// Chooses the contractor first. Without an invoice request, the technical contractor is
        /// used. With an invoice request, the contractor is looked up by NIP, or by user login when
        /// the NIP is "". An id of 0 means no contractor was found and a new one is created. In
        /// both branches, an existing reservation for the OrderId is returned instead of creating a
        /// second one.
        /// </summary>
        private OrderProcessingDetails CreateReservation(Order order, int technicalContractorId, int deliveryCostArticleId)
        {
            if (technicalContractorId == -1)
            {
                throw new ArgumentException("Nie można utworzyć rezerwacji, nie ustawiono parametrow kontrahenta technicznego=> ConfigCommon.ContractorId", nameof(technicalContractorId));
            }

            if (order == null)
            {
                throw new ArgumentException("Nie można utworzyć rezerwacji, nie ustawiono parametrow zamówienia", nameof(order));
            }

            // Config values are checked before order data. A missing contractor, order or delivery
            // article throws instead of returning details.
            if (deliveryCostArticleId == -1)
            {
                throw new ArgumentException("Nie można utwrzoyć rezerwacjim nie ustawino parametrów Kosztów dostawy => Config.Common.DeliveryCostArticleId", nameof(deliveryCostArticleId));
            }

            int contractorId = 0;

            if (!String.IsNullOrEmpty(order.InvoiceNip))
            {
                contractorId = GetContractorIdsByNip(order.InvoiceNip).FirstOrDefault();
            }

            // A request without an invoice overrides any match found by NIP.
            if (!order.WantInvoiceBool)
            {
                contractorId = technicalContractorId;
            }
            else if (order.InvoiceNip == "" && !String.IsNullOrEmpty(order.UserLogin))
            {
                contractorId = GetContractorIdsByShortname(order.UserLogin).FirstOrDefault();
            }

            // An invoice request with a null InvoiceNip matches neither lookup, so control reaches
            // here with 0 and a new contractor is built.
            if (contractorId == 0)
            {
                var contractor = ConstructContractor(order);

                var error = new ZWIntegrations().ValidateForCreate(contractor);

                // A validation failure returns the error before anything is created, and no
                // reservation is attempted.
                if(!String.IsNullOrWhiteSpace(error))
                {
                    Console.WriteLine("ETAP : Tworzenie kontrahenta- Validacja Błędy: " + error);
                    return new OrderProcessingDetails(order.OrderId, error);
                }

                contractor.Document = "A";

                var contractorExtendedInfo = new ZWIntegrations().CreateNewContractorExtended(contractor);

                order.AdminComments = ConstructComments(order);


                // The existing-reservation check uses OrderId, as the branch below does. When a
                // reservation already exists in this branch, null is returned.
                if (GetReservationDetails(null, new[] { order.OrderId.ToString() }).Count() == 0)
                {
                       var errorDetails = new ZWIntegrations().CreateNewReservationFromBaselinkerOrder(contractorExtendedInfo, order);

                    // update na bazie danych xexternal
                        errorDetails.ProcessingNumbers = UpdateDocumentXExternalReservation(errorDetails.ProcessingNumbers);

                    CHECK_IF_TOKEN_USAGE_ALLOWED_IN_CURRENT_CONTEXT();

                    string orderFieldsError = null;
                    // A null RZ number skips the remote update, and the details are returned
                    // without a field error.
                    if (errorDetails.ProcessingNumbers.RZNumber != null)
                        SetOrderFields(order.OrderId, errorDetails.ProcessingNumbers.RZNumber, out orderFieldsError);
                    if(!String.IsNullOrEmpty(orderFieldsError))
                    {
                        errorDetails.AddError(orderFieldsError);
                    }
                   
                    return errorDetails;
                }
                else
                    return null;
            }
            else
            {
                var contractorExtendedInfo = new ZWIntegrations().GetContractorExtended(contractorId);
                var reservations = GetReservationDetails(null, new string[] { order.OrderId.ToString() });

                // The existing reservation is returned as is. ExtraField1 is backfilled only when
                // it is empty, using the RZ number of the reservation whose BaseLinkerOrderId
                // matches.
                if (reservations != null && reservations.Count() > 0)
                {
                    if (String.IsNullOrEmpty(order.ExtraField1))
                    {
                        var reservation = reservations.Where(e => e.BaseLinkerOrderId == order.OrderId).FirstOrDefault();
                        string error;
                        SetOrderFields(order.OrderId, reservation.ProcessingNumbers.RZNumber, out error);
                    }
                    return reservations[0];


                }

                order.AdminComments = ConstructComments(order);

                var errorDetails = new ZWIntegrations().CreateNewReservationFromBaselinkerOrder(contractorExtendedInfo, order);

                // update na bazie danych xexternal
                errorDetails.ProcessingNumbers = UpdateDocumentXExternalReservation(errorDetails.ProcessingNumbers);

                CHECK_IF_TOKEN_USAGE_ALLOWED_IN_CURRENT_CONTEXT();

                if(errorDetails?.ProcessingNumbers.RZNumber != null)
                {
                    string error;
                    SetOrderFields(order.OrderId, errorDetails.ProcessingNumbers.RZNumber, out error);
                    return errorDetails.AddError(error);

                }
                else 
                    return errorDetails;
            }
        }

        /// <summary>
        /// The returned numbers replace the ones on the details, so the RZ number sent next is the
        /// stored one.
        /// </summary>
        private OrderProcessingDocumentNumbers UpdateDocumentXExternalReservation(OrderProcessingDocumentNumbers processingNumbers)
        {
            return SaleDocumentNumbersService.UpdateDocumentXExternalReservation(processingNumbers);
        }

        /// <summary>
        /// Combines any existing admin comments, the user login, and both the delivery address and
        /// the pickup-point block. A null AdminComments is not string.Empty, so it adds an empty
        /// line.
        /// </summary>
        private string ConstructComments(Order o)
        {
            StringBuilder sb = new StringBuilder();

            if (o.AdminComments != string.Empty)
            {
                sb.AppendLine(o.AdminComments);
            }

            sb.AppendLine(o.UserLogin);
            sb.AppendLine(GetDeliveryComments(o, true, true));
            return sb.ToString();
        }

        private void CHECK_IF_TOKEN_USAGE_ALLOWED_IN_CURRENT_CONTEXT()
        {
            return;
        }

        /// <summary>
        /// A delivery country shorter than three characters makes GetCountryCodeISO3166 throw here,
        /// which aborts the whole reservation for that order.
        /// </summary>
        private string GetDeliveryComments(Order o, bool addDeliveryAddress = true, bool addDeliveryPointAddress = false)
        {

            if (o == null)
            {
                return String.Empty;
            }

            StringBuilder sb = new StringBuilder();
            if (addDeliveryAddress)
            {

                sb.AppendLine("Adres Dostawy:");


                sb.AppendLine(o.DeliveryFullName ?? "");
                sb.AppendLine(o.DeliveryAddress ?? "");
                sb.AppendLine(o.DeliveryPostCode + " " + o.DeliveryCity + " " + GetCountryCodeISO3166(o.DeliveryCountry));
            }

            // The pickup-point block appears only when the flag is set and DeliveryPointId is
            // non-empty. The single & evaluates both operands.
            if (!String.IsNullOrEmpty(o.DeliveryPointId) & addDeliveryPointAddress)
            {
                sb.AppendLine("Adres Punktu odbioru:");


                sb.AppendLine(o.DeliveryPointId ?? "");
                sb.AppendLine(o.DeliveryPointName ?? "");
                sb.AppendLine(o.DeliveryPointAddress ?? "");
                sb.AppendLine(o.DeliveryPointPostCode + " " + o.DeliveryPointCity + " ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns null when both filters are null. CreateReservation passes only external ids,
        /// built from the OrderId.
        /// </summary>
        public OrderProcessingDetails[] GetReservationDetails(int[] dokmagIds, string[] externalIds)
        {
            if (dokmagIds == null && externalIds == null)
            {
                return null;
            }

            return new ZWIntegrations().GetReservationDetails(dokmagIds, externalIds);
        }

        /// <summary>
        /// When a NIP is present, the short name gets the order id appended. For example, login
        /// "shop_user" with OrderId 4711 gives "shop_user(4711)". The name is then cut to 30
        /// characters.
        /// </summary>
        private SelroTro.MotoCls.Models.Contractor.Contractor ConstructContractor(Order order)
        {
            if (order == null)
            {
                return null;
            }

            string shortName;

            if(order.InvoiceNip != "")
            {
                shortName = $"{order.UserLogin}({order.OrderId})";
            }
            else
            {
                shortName = order.UserLogin;
            }

            return new SelroTro.MotoCls.Models.Contractor.Contractor
            {
                ShortName = shortName.Length <= 30 ? shortName : shortName.Substring(0, 30),
                NIP = order.InvoiceNip,
                CommonAddress = ConstructAddress(order, AddressType.Common),
                DeliveryAddress = ConstructAddress(order, AddressType.Delivery),
                InvoiceAddress = ConstructAddress(order, AddressType.Invoice),
                Email = order.Email,
                MainPhoneNumber = order.Phone,
                
            };
        }

        /// <summary>
        /// The common and invoice addresses are built the same way from the invoice fields. The
        /// whole street line goes into StreetName, and the building and flat numbers are left
        /// empty. Name joins the full name and the company with a space, so an empty company leaves
        /// a trailing space.
        /// </summary>
        private AddressBase ConstructAddress(Order order, AddressType addressType)
        {
            switch (addressType)
            {
                case AddressType.Common:
                    return new AddressBase
                    {
                        Name = order.InvoiceFullName + " " + order.InvoiceCompany,
                        StreetName = order.InvoiceAddress,
                        BuildingNumber = "",
                        FlatNumber = "",
                        City = order.InvoiceCity,
                        PostCode = order.InvoicePostCode,
                        CountryCode = GetCountryCodeISO3166(order.InvoiceCountry),
                        Country = order.InvoiceCountry,
                        PhoneNumber = order.Phone
                    };

                case AddressType.Delivery:
                    return new AddressBase
                    {
                        Name = order.DeliveryFullName + " " + order.DeliveryCompany,
                        StreetName = order.DeliveryAddress,
                        BuildingNumber = "",
                        FlatNumber = "",
                        City = order.DeliveryCity,
                        PostCode = order.DeliveryPostCode,
                        CountryCode = GetCountryCodeISO3166(order.DeliveryCountry),
                        Country = order.DeliveryCountry,
                        PhoneNumber = order.Phone
                    };

                case AddressType.Invoice:
                    return new AddressBase
                    {
                        Name = order.InvoiceFullName + " " + order.InvoiceCompany,
                        StreetName = order.InvoiceAddress,
                        BuildingNumber = "",
                        FlatNumber = "",
                        City = order.InvoiceCity,
                        PostCode = order.InvoicePostCode,
                        CountryCode = GetCountryCodeISO3166(order.InvoiceCountry),
                        Country = order.InvoiceCountry,
                        PhoneNumber = order.Phone,
                    };

                default:
                    return null;
            }
        }

        /// <summary>
        /// Names under three characters are rejected. Longer names are uppercased before the
        /// lookup, so "poland" is looked up as "POLAND".
        /// </summary>
        private string GetCountryCodeISO3166(string countryName)
        {
            if (countryName.Length < 3)
            {
                throw new ArgumentException("Nazwa Kraju powinna składać się z conajmniej 3 znaków.", nameof(countryName));
            }

            return UserCountryCodes.GetCountryCode(countryName.ToUpper());
        }

        /// <summary>
        /// Callers take FirstOrDefault, so an empty array becomes contractor id 0 and leads to
        /// creating a new contractor.
        /// </summary>
        public int[] GetContractorIdsByNip(string nip)
        {
            return new ZWIntegrations().GetContractorIdsByNip(nip);
        }

        public int[] GetContractorIdsByShortname(string shortName)
        {
            return new ZWIntegrations().GetContractorIdsByShortName(shortName);
        }


        public Order[] GetOrdersZW(DateTime? dateFrom, DateTime? dateConfirmationFrom, int? orderIdFrom, string error, bool getUnconfirmed = false)
        {
            return null;

        }
    }
}
