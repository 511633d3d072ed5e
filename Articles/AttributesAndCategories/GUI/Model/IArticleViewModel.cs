namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    /// <summary>
    /// Модель представлення статті
    /// </summary>
    public interface IArticleViewModel
    {
        /// <summary>
        /// Ідентифікатор статті
        /// </summary>
        int ArticleId { get; }

        /// <summary>
        /// Назва статті
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Префікс індексу
        /// </summary>
        string PrefiksIndeks { get; }

        /// <summary>
        /// Ідентифікатор ознаки статті
        /// </summary>        
        int? AttributeId { get; }
    }
}
