// Stand-in for the ERP's gateway of miscellaneous functions (SelroTro.Zwrotnica.ZWInne): only the
// error log, which stores the error as SVLog does.
using System;
using SelroTro.MotoDB;

namespace SelroTro.Zwrotnica
{
    public class ZWInne
    {
        public void ZapiszBlad(string source, string message, Exception ex) => new SVLog().ZapiszBlad(source, message, ex);
    }
}
