namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Projections
{
    /// <summary>
    /// Flat read shape of an article row; AttributeId is null when the article has no attribute
    /// assigned.
    /// </summary>
    public class ArticleProjection
    {
        /// <summary>
        /// Identyfikator artykułu
        /// </summary>
        public int ArticleId { get; set; }

        /// <summary>
        /// Czytelna nazwa artykułu
        /// </summary>
        public string ArticleName { get; set; }

        /// <summary>
        /// Prefix i indeks w połączonym jednym ciągu znaków.
        /// </summary>
        public string PrefixIndex { get; set; }

        /// <summary>
        /// Identyfikator atrybutu (jeżeli istnieje)
        /// </summary>
        public int? AttributeId { get; set; }

        /// <summary>
        /// Parameterless so a query mapper can build it and fill properties.
        /// </summary>
        public ArticleProjection()
        {
            
        }
    }
}
