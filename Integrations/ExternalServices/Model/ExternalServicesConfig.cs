/*
 * Holds the API base URL and the default business partner that ExecuteRequest falls back to. The
 * constructor builds that partner from the motonet and fiks numbers.
 */
namespace GALBEVIA.Integrations.ExternalServices.Model
{
    /// <summary>
    /// Konfiguracja usługi ExternalServices
    /// </summary>
    public class ExternalServicesConfig
    {
        public BusinessPartner BusinesPartner { get; set; }

        public string ExternalServicesUrl { get; set; }

        public ExternalServicesConfig(string url, string motonet, string fiks)
        {
            BusinesPartner = new BusinessPartner() { MotonetNumber = motonet, FiksNumber = fiks };
            ExternalServicesUrl = url;
        }
    }
}
