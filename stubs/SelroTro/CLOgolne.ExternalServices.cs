// Stand-in for the ERP's global values (SelroTro.Ogolne.CLOgolne): the address of the external
// document service, cached once read from the global settings.
namespace SelroTro.Ogolne
{
    public partial class CLOgolne
    {
        public static string ExternalServicesAddress { get; set; }
    }
}
