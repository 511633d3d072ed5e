/*
 * Static pass-throughs that each create a new ZWIntegrations object and return its result
 * unchanged. They look up order processing document numbers by external ids or by WZ numbers,
 * update a document's external link or external reservation, and get the latest document id. No
 * state is kept between calls, so each call is independent.
 */
using System;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using SelroTro.Zwrotnica;

namespace GALBEVIA.Integrations.BaseLinker.Services.Service
{
    public static class SaleDocumentNumbersService
    {
        public static OrderProcessingDocumentNumbers[] GetDocumentNumbersWithExternalIds(String[] externalIds)
        {
            return new ZWIntegrations().GetDocumentNumbersWithExternalId(externalIds);
        }
        public static OrderProcessingDocumentNumbers[] GetDocumentNumbersWithWZNumber(String[] wzNumbers)
        {
            return new ZWIntegrations().GetDocumentNumbersWithWZNumber(wzNumbers);
        }
        public static OrderProcessingDocumentNumbers UpdateDocumentXExternalReservation(OrderProcessingDocumentNumbers processingNumbers)
        {
            return new ZWIntegrations().UpdateDocumentXExternalReservation(processingNumbers);
        }
        public static OrderProcessingDocumentNumbers UpdateDocumentXExternal(OrderProcessingDocumentNumbers processingNumbers)
        {
            return new ZWIntegrations().UpdateDocumentXExternal(processingNumbers);
        }
        public static int GetLatestDocumentId(OrderProcessingDocumentNumbers dokNumbers)
        {
            return new ZWIntegrations().GetLatestDocumentId(dokNumbers);
        }
    }
}
