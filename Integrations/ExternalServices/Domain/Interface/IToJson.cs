namespace GALBEVIA.Integrations.ExternalServices.Domain.Interface
{
    /// <summary>
    /// Interfejs określający właściwość klasy
    /// </summary>
    public interface IToJson
    {
        /// <summary>
        /// Konwertuje obiekt do formatu Json
        /// </summary>
        /// <returns>Json jako string</returns>
        string ToJson();
    }
}
