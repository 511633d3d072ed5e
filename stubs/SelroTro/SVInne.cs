// Stand-in for the ERP's miscellaneous functions (SelroTro.MotoDB.SVInne): the document conversion
// setting, read from the global settings.
using SelroTro.ObiektyDanych;

namespace SelroTro.MotoDB
{
    public class SVInne
    {
        /// <summary>How documents are worked out: "N" from net, "G" from gross (null when not set).</summary>
        public string GetDocumentConversionMethod() => CLConfig.OdczytajWartoscGlobal("przeliczanie_dok");
    }
}
