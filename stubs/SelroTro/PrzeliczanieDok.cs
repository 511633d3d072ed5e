// Stand-in for the ERP's enum (SelroTro.Ogolne.PrzeliczanieDok): whether a document's amounts are
// worked out from net or from gross prices.
namespace SelroTro.Ogolne
{
    public enum PrzeliczanieDok
    {
        Netto = 0,
        Brutto = 1
    }
}
