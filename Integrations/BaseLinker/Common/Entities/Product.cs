namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Links a platform product symbol to the SQL article id.
    /// </summary>
    public class Product: ProductBase
    {
        /// <summary>
        /// Symbol produktu rozumiany jako UNIKALNAId zgodnie ze standardem BaseLinkera.
        /// </summary>
        public string PrefixIndex { get; set; }
        /// <summary>
        /// Identyfikator w SQL (kolumna Artykuły.id)
        /// </summary>
        public int ArticleId { get; set; }
    }
}
