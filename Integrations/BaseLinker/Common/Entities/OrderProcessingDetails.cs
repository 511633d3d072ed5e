/*
 * Collects the result of processing one order: its BaseLinker order id, processing state, document
 * numbers, comments, contractor name and a list of error messages, and renders them as a
 * multi-line log text. The id is cached in a field, with ExternalId of ProcessingNumbers parsed as
 * a fallback. The reported state becomes Error as soon as any error is recorded, whatever was
 * assigned. Both constructors create Errors and ProcessingNumbers, which the getters and ToString
 * read.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using System;
using System.Collections.Generic;
using System.Text;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class OrderProcessingDetails
    {
        private int _baselinkerOrderId;

        /// <summary>
        /// BaseLinkerOrderId - zamówienia w systemie wLiczman
        /// </summary>
        public int BaseLinkerOrderId
        {
            get
            {
                // Only a positive cached value counts as set; 0 or a negative value makes every
                // read try ExternalId again.
                if (_baselinkerOrderId > 0)
                    return _baselinkerOrderId;

                try
                {
                    // Example: ExternalId "12345" is cached and returned as 12345; a null
                    // ExternalId converts to 0, so the next read parses again.
                    _baselinkerOrderId = Convert.ToInt32(this.ProcessingNumbers.ExternalId);
                    return _baselinkerOrderId;
                }
                catch (Exception)
                {
                    // A non-numeric ExternalId such as "abc", a value beyond the int range, or a
                    // null ProcessingNumbers lands here; 0 is returned and nothing is cached.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Uncalculated order state - read this use the "calculated" order state
        /// </summary>
        private OrderProcessingState _orderState;
        /// <summary>
        /// Status obróbki zamowienia
        /// </summary>
        /// <remarks>Jeżeli ErrorMessages zawiera błędy, ta wartość będzie zawsze Error</remarks>
        public OrderProcessingState OrderState
        {
            get
            {
                // Errors take precedence over the stored state, so assigning a state never hides a
                // recorded error.
                if (this.Errors != null && this.Errors.Count > 0)
                    return OrderProcessingState.Error;

                return this._orderState;
            }
            set
            {
                _orderState = value;
            }
        }

        /// <summary>
        /// Numery dokumentow z W-LIMAN.
        /// </summary>
        public OrderProcessingDocumentNumbers ProcessingNumbers { get; set; }

        public int LatestDocumentId { get; set; }

        public DateTime LastModificationDateTime { get; set; }

        /// <summary>
        /// Komentarz - Tekst wyswietlony na ekranie, Okno Zam Oczekujace
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Nazwa kontratora
        /// </summary>
        public string ContratorShortName { get; set; }

        public List<string> Errors { get; set; }


        public OrderProcessingDetails()
        {
            // Created here so that AddError, OrderState and ToString find non-null objects.
            this.Errors = new List<string>();
            this.ProcessingNumbers = new OrderProcessingDocumentNumbers();
        }

        public Boolean CzyOczekujaca { get; set; }
        public List<PendingOrder> Zamowienie { get; set; }

        /// <summary>
        /// Builds a failed result for an order: the id is cached directly and also stored as text
        /// in ExternalId.
        /// </summary>
        public OrderProcessingDetails(Int32 orderId, String error)
        {
            // Must come before AddError, whose null check would otherwise drop the message and
            // leave the state as set rather than Error.
            this.Errors = new List<string>();
            this._baselinkerOrderId = orderId;
            this.AddError(error);
            this.ProcessingNumbers = new OrderProcessingDocumentNumbers(orderId.ToString());
        }

        /// <summary>
        /// Passing 0 or a negative value makes BaseLinkerOrderId fall back to parsing ExternalId
        /// again.
        /// </summary>
        public void SetBaseLinkerOrderId(int OrderId)
        {
            _baselinkerOrderId = OrderId;
        }

        /// <summary>
        /// Null, empty or whitespace-only messages are ignored; returning this allows chained
        /// calls.
        /// </summary>
        public OrderProcessingDetails AddError(String error)
        {
            if (!String.IsNullOrWhiteSpace(error) && this.Errors != null)
                this.Errors.Add(error);

            return this;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            // The timestamp is the moment of formatting, not when the order was processed.
            sb.AppendLine($"[{DateTime.Now}] \tOrderID: {this.BaseLinkerOrderId}, \tExternalId: {this.ProcessingNumbers.ExternalId}, \tOrderState: {this.OrderState}");
            sb.AppendLine($"\tReservationNumber: {this.ProcessingNumbers.RZNumber}, \tCreate:[{this.ProcessingNumbers.RZNumberCreationDate}], \tShortName :{this.ContratorShortName}");
            sb.AppendLine($"\tWZNumber: {this.ProcessingNumbers.WZNumber}, \tCreate:[{this.ProcessingNumbers.WZNumberCreationDate}], ");
            sb.AppendLine($"\tReceipeNumber: {this.ProcessingNumbers.ReceipeNumber}, \tCreate:[{this.ProcessingNumbers.ReceipeNumberCreationDate}], ");
            sb.AppendLine($"\tInvoiceNumber: {this.ProcessingNumbers.InvoiceNumber}, \tCreate:[{this.ProcessingNumbers.InvoiceNumberCreationDate}], ");
            
            // The error section is written only when at least one message exists.
            if (this.Errors != null && Errors.Count > 0)
            {
                sb.AppendLine($"Errors :");
                foreach (var err in Errors)
                {
                    sb.AppendLine(err);
                }
            }

            return  sb.ToString();
        }
    }
}
