namespace GALBEVIA.Integrations.BaseLinker.Interface
{
    /// <summary>
    /// JSON Serializer
    /// </summary>
    internal interface IToJson
    {
        /// <summary>
        /// Returns the object as the JSON text to send.
        /// </summary>
        string ToJson();
    }
}
