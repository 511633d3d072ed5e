// Stand-in for the ERP's message boxes (SelroTro.Ogolne.CLKomunikaty).
using System.Windows.Forms;

namespace SelroTro.Ogolne
{
    public class CLKomunikaty
    {
        public void Informacja(string message) => MessageBox.Show(message, "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}
