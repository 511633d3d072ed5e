/*
 * Describes one report position: Prefiks and Indeks strings, integer Amount, decimal Price, and
 * DocumentNr and MPDeliveryNr strings.
 */
using System;

namespace GALBEVIA.Contest.API.DTO
{
    public class PositionDTO
    {
        public string Prefiks { get; set; }
        public string Indeks { get; set; }
        public Int32 Amount { get; set; }
        public Decimal Price { get; set; }
        public string DocumentNr { get; set; }
        public string MPDeliveryNr { get; set; }

    }
}
