/*
 * Reads the order event journal from the API. GetJournalListParams is built from the filters and
 * sent through OrdersCmd. The HTTP status is checked first and the API status second, and the logs
 * are returned as a list. Either failure gives null with a message in error. The constructor makes
 * sure the shared configuration is loaded first.
 */
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Cmd;
using RestSharp;
using System.Net;
using GALBEVIA.Integrations.BaseLinker.Parameters.Orders;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Helpers;
using GALBEVIA.Integrations.BaseLinker.Responses.Orders;
using GALBEVIA.Integrations.BaseLinker.Services.Config;

namespace GALBEVIA.Integrations.BaseLinker.Services.Service
{
    public class JournalService
    {
        public JournalService()
        {

            LoadConfig();
        }

        private void LoadConfig()
        {
            // Loading happens only while ConfigCommon.Loaded is false, so several services
            // constructed in a row share one load.
            if (!ConfigCommon.Loaded)
                ConfigLoader.Load();
        }

        /// <summary>
        /// Get journal events list
        /// </summary>
        /// <param name="eventLogIds">IDs of log types</param>
        /// <param name="lastLogId">Last specified event ID</param>
        /// <param name="orderId">Order ID</param>
        /// <returns>Journal list</returns>
        public List<OrderEventLog> GetJournalList(int[] eventLogIds, int? lastLogId, int? orderId, out string error)
        {
            // The nullable lastLogId and orderId are passed on as given; null means that filter is
            // not supplied.
            var journalListParams = new GetJournalListParams(eventLogIds, lastLogId, orderId);
            var journalCmd = new OrdersCmd();
            error = null;

            var response = journalCmd.GetJournalList(journalListParams);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var responseObject = JsonConvert.DeserializeObject<GetJournalListResponse>(response.Content);

                // A 200 response can still report an API error, so Status is checked before Logs
                // is used.
                if (responseObject.Status != Status.SUCCESS)
                {
                    error = ResponseHelper.HandleErrorResponse(response);
                    return null;
                }

                // An empty Logs array yields an empty list, which callers can tell apart from the
                // null returned on failure.
                return responseObject.Logs.ToList();

            }
            else
            {
                error = ResponseHelper.HandleCommunicationError(response);
                return null;
            }


        }
    }
}
