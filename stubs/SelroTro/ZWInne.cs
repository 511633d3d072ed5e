// Stand-in for the ERP's gateway of miscellaneous functions (SelroTro.Zwrotnica.ZWInne): the error
// log. Other areas add their members in their own files.
using System;
using SelroTro.MotoDB;

namespace SelroTro.Zwrotnica
{
    public partial class ZWInne
    {
        public void ZapiszBlad(string funkcja, string opis, Exception ex) => new SVLog().ZapiszBlad(funkcja, opis, ex);
    }
}
