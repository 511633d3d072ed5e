using GALBEVIA.Integrations.ExternalServices.Domain.Interface;
using GALBEVIA.Integrations.ExternalServices.Model;

namespace GALBEVIA.Integrations.ExternalServices.Interface
{
    /// <summary>
    /// Inteferjs bazowy dla parametrów wejściowych
    /// </summary>
    interface IExternalServicesBaseRequestParams : IToJson
    {
        /// <summary>
        /// Dystrybutor
        /// </summary>
        BusinessPartner BusinessPartner { get; set; }

        /// <summary>
        /// Partner 
        /// </summary>
        Partner Partner { get; set; }

        /// <summary>
        /// Nazwa metody Api do wywołania
        /// </summary>
        string ApiMethodName { get; set; }
    }
}
