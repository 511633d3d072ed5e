// Stand-in for the ERP's base form of a module (SelroTro.ModulBazowy.FmModulBazowy): a plain form
// holding the module metadata the host menu reads, and the host's icon list (no icons here).
using System.Drawing;
using System.Windows.Forms;

namespace SelroTro.ModulBazowy
{
    public class FmModulBazowy : Form
    {
        public string Nazwa { get; set; }
        public string Opis { get; set; }
        public string Wersja { get; set; }
        public bool Instalacja { get; set; }
        public string TypModulu { get; set; }
        public string Kod { get; set; }
        public Keys SkrotKlawiszowy { get; set; }
        public Image Ikona { get; set; }
        public ImageList.ImageCollection ListaIkon { get; } = new ImageList().Images;
    }
}
