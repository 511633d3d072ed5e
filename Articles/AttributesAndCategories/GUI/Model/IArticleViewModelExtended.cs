namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    /// <summary>    
    /// Розширена модель представлення статті
    /// </summary>    
    public interface IArticleViewModelExtended : IArticleViewModel
    {
        /// <summary>
        /// Назва категорії
        /// </summary>
        string CategoryName { get; }

        /// <summary>
        /// Назва ознаки
        /// </summary>
        string AttributeName { get; }
    }
}
