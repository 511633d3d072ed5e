/*
 * Holds the numbers and creation dates of up to four documents tied to one order (reservation,
 * external edition, receipt, invoice) together with the order's ExternalId. Instances are created
 * empty, with only the order id, for a single document chosen by DocumentKind, or as a
 * field-by-field copy. IsEmpty and GetNumbers look only at the four number strings; Id, ExternalId
 * and the dates play no part in them.
 */
using System;
using System.Collections.Generic;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class OrderProcessingDocumentNumbers
    {
        public int Id { get; set; }
        /// <summary>
        /// Numer zamówienia z Baseliniker
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// Rezerwacja - RZ
        /// </summary>
        public string RZNumber { get; set; }
        /// <summary>
        /// Wydanie zewnetrzne - WZ
        /// </summary>
        public string WZNumber { get; set; }
        /// <summary>
        /// Paragon - np Z07.4
        /// </summary>
        public string ReceipeNumber { get; set; }
        /// <summary>
        /// Faktura - np FV_07/00/0000
        /// </summary>
        public string InvoiceNumber { get; set; }


        /// <summary>
        /// Null until the matching number has been set through the DocumentKind constructor or
        /// assigned directly.
        /// </summary>
        public DateTime? RZNumberCreationDate { get; set; }
        public DateTime? WZNumberCreationDate { get; set; }
        public DateTime? ReceipeNumberCreationDate { get; set; }
        public DateTime? InvoiceNumberCreationDate { get; set; }

        public OrderProcessingDocumentNumbers()
        {
        }

        public OrderProcessingDocumentNumbers(string orderId)
        {
            this.ExternalId = orderId;
        }

        /// <summary>
        /// Each known kind fills exactly one number and date pair and leaves the other three null.
        /// Unknown throws ArgumentException; a kind not listed in the switch sets nothing.
        /// </summary>
        public OrderProcessingDocumentNumbers(string number, DateTime date, DocumentKind kind)
        {
            switch (kind)
            {
                case DocumentKind.Reservation:
                    this.RZNumber = number;
                    this.RZNumberCreationDate = date;
                    break;
                case DocumentKind.ExternalEdition:
                    this.WZNumber = number;
                    this.WZNumberCreationDate = date;
                    break;
                case DocumentKind.Receipe:
                    this.ReceipeNumber = number;
                    this.ReceipeNumberCreationDate = date;
                    break;
                case DocumentKind.Invoice:
                    this.InvoiceNumber = number;
                    this.InvoiceNumberCreationDate = date;
                    break;
                case DocumentKind.Unknown:
                    throw new ArgumentException("Nie można utworzyć instancji klasy, OrderProcessingDocumentNumbers, Rodzaj numeru nie może być Unknown", nameof(kind));
            }
        }

        /// <summary>
        /// Copies all ten fields; strings and nullable dates are immutable, so later changes to
        /// either object do not affect the other. The argument must not be null.
        /// </summary>
        public OrderProcessingDocumentNumbers(OrderProcessingDocumentNumbers other)
        {
            this.Id                           = other.Id;
            this.ExternalId                    = other.ExternalId;
            this.RZNumber                     = other.RZNumber;
            this.WZNumber                     = other.WZNumber;
            this.ReceipeNumber                = other.ReceipeNumber;
            this.InvoiceNumber                = other.InvoiceNumber;
            this.RZNumberCreationDate         = other.RZNumberCreationDate;
            this.WZNumberCreationDate         = other.WZNumberCreationDate;
            this.ReceipeNumberCreationDate    = other.ReceipeNumberCreationDate;
            this.InvoiceNumberCreationDate    = other.InvoiceNumberCreationDate;
        }

        /// <summary>
        /// Null and "" both count as missing, while a whitespace-only number counts as present. It
        /// is true exactly when GetNumbers returns null.
        /// </summary>
        public bool IsEmpty()
        {
            return (String.IsNullOrEmpty(this.RZNumber) &&
                String.IsNullOrEmpty(this.WZNumber) &&
                String.IsNullOrEmpty(this.ReceipeNumber) &&
                String.IsNullOrEmpty(this.InvoiceNumber));
        }

        /// <summary>
        /// Returns the non-empty numbers in a fixed order: reservation, external edition, receipt,
        /// invoice. Example: RZNumber "A", WZNumber null, ReceipeNumber "", InvoiceNumber "B" gives
        /// ["A", "B"].
        /// </summary>
        public String[] GetNumbers()
        {
            // A capacity of 4 matches the most numbers that can be added.
            List<String> numbers = new List<String>(4);

            if (!String.IsNullOrEmpty(this.RZNumber))
            {
                numbers.Add(this.RZNumber);
            }

            if (!String.IsNullOrEmpty(this.WZNumber))
            {
                numbers.Add(this.WZNumber);
            }

            if (!String.IsNullOrEmpty(this.ReceipeNumber))
            {
                numbers.Add(this.ReceipeNumber);
            }

            if (!String.IsNullOrEmpty(this.InvoiceNumber))
            {
                numbers.Add(this.InvoiceNumber);
            }

            if (numbers.Count > 0)
                return numbers.ToArray();

            // When all four are missing the result is null rather than an empty array, so callers
            // must check for null.
            return null;
        }
    }
}
