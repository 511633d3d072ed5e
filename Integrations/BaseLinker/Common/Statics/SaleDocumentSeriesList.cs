/*
 * Static shared list of document series, with a lookup for invoice series.
 */
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;

namespace GALBEVIA.Integrations.BaseLinker.Common.Statics
{
    public static class SaleDocumentSeriesList
    {
        private static List<Series> _series;

        public static List<Series> Series
        {
            get { return _series; }
            set { _series = value; }
        }

        /// <summary>
        /// Returns the first series typed exactly "INVOICE", also matching the name when one is
        /// given. Returns null if none match, and throws if Series was never assigned.
        /// </summary>
        public static Series GetInvoiceSeries(string name = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                return Series.Where(ser => ser.SeriesType == "INVOICE")
                    .FirstOrDefault();
            }
            return Series.Where(ser => ser.SeriesType == "INVOICE" && ser.Name == name)
                .FirstOrDefault();
        }
    }
}
