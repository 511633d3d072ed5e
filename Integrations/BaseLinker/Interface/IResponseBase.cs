namespace GALBEVIA.Integrations.BaseLinker.Interface
{
    /// <summary>
    /// Interface implementacji response normalizátora - odpowiedź
    /// </summary>
    interface IResponseBase
    {
        /// <summary>
        /// Holds the service's status text, which is compared to SUCCESS.
        /// </summary>
        string Status { get; set; }

    }
}
