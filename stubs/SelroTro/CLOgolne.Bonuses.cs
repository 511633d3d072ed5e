// Stand-in for the ERP's general settings (SelroTro.Ogolne.CLOgolne): whether the price-shaping
// module is on, from the KsztaltowanieCenyRabat setting of the program's settings.
using System.Configuration;

namespace SelroTro.Ogolne
{
    public partial class CLOgolne
    {
        public static bool KsztaltowanieCenyRabat => ConfigurationManager.AppSettings["KsztaltowanieCenyRabat"] == "true";
    }
}
