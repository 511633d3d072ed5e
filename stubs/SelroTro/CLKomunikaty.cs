// Stand-in for the ERP's user messages (SelroTro.Ogolne.CLKomunikaty): the message goes to the
// program's output instead of a message box.
using System;

namespace SelroTro.Ogolne
{
    public class CLKomunikaty
    {
        public void Informacja(string tresc) => Console.WriteLine(tresc);
    }
}
