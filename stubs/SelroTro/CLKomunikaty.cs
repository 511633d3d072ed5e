// Stand-in for the ERP's user messages (SelroTro.Ogolne.CLKomunikaty): a message box while a screen
// is open, otherwise the message goes to the program's output.
using System;
using System.Windows.Forms;

namespace SelroTro.Ogolne
{
    public class CLKomunikaty
    {
        public void Informacja(string tresc)
        {
            if (Application.OpenForms.Count > 0)
                MessageBox.Show(tresc, "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                Console.WriteLine(tresc);
        }
    }
}
