/*
 * Carries one invoice line: identifiers, description, unit, quantity and prices. The Przed
 * properties hold a second identifier, quantity and net price beside the current ones.
 */
namespace GALBEVIA.KSeF.Structures
{
    public class InvoiceLine
    {
        public int PozId { get; set; }
        public string UU_ID { get; set; }
        public string UU_ID_Przed { get; set; }
        public string NrWiersza { get; set; }
        public string Indeks { get; set; }
        public string Nazwa { get; set; }
        public string JednostkaMiary { get; set; }
        /// <summary>
        /// Decimal keeps quantities and prices exact. CenaBrutto is stored rather than computed
        /// from CenaNetto and ProcentVat, so nothing here keeps those three consistent.
        /// </summary>
        public decimal Ilosc { get; set; }
        public decimal IloscPrzed { get; set; }
        public decimal CenaNetto { get; set; }
        public decimal CenaNettoPrzed { get; set; }
        public decimal CenaBrutto { get; set; }
        public decimal ProcentVat { get; set; }
        public string GTU { get; set; }
    }
}
