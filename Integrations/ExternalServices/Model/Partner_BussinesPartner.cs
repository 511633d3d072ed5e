namespace GALBEVIA.Integrations.ExternalServices.Model
{
    /// <summary>
    /// Dane Dystrybutora
    /// </summary>
    public class BusinessPartner : MotonetFiksBase
    {
    }
    /// <summary>
    /// Dane Partnera
    /// </summary>
    public class Partner : MotonetFiksBase
    {
    }
}
