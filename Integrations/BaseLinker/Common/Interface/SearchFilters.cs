/*
 * Two filter contracts for product and article lookups. The nullable PageIndex and ArticleId can
 * be left unset, and each implementer decides in IsEmpty what counts as no filter.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Interface
{
    public interface ISearchFilters
    {
        int? PageIndex { get; set; }
        string CategoryId { get; set; }
        string ProductId { get; set; }
        string SKU { get; set; }
        string ProductName { get; set; }
        bool IsEmpty();
    }

    public interface ISimpleArticleSearchFilters
    {
        int? ArticleId { get; set; }
        string Name { get; set; }
        string PrefixIndex { get; set; }
        string CategoryId { get; set; }
        string ProductId { get; set; }
        bool IsEmpty();
    }
}
