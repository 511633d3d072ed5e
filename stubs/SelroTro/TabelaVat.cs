// Stand-in for the ERP's VAT table entry (SelroTro.ObiektyDanych.TabelaVat): one rate's net, VAT
// and gross, in the document's currency and in PLN.
namespace SelroTro.ObiektyDanych
{
    public class TabelaVat
    {
        public decimal netto_wal;
        public decimal vat_wal;
        public decimal brutto_wal;
        public decimal netto_pln;
        public decimal vat_pln;
        public decimal brutto_pln;
    }
}
