// Stand-in for the models of the ERP's attributes and categories gateway
// (SelroTro.Zwrotnica.AttributesAndCategories.Model): the rows its clients hand to the screens.
namespace SelroTro.Zwrotnica.AttributesAndCategories.Model
{
    public class ArticleClientModel
    {
        public int ArticleId { get; set; }
        public string Name { get; set; }
        public string PrefixIndex { get; set; }
        public int? AttributeId { get; set; }
    }

    public class ArticleClientModelExtended : ArticleClientModel
    {
        public string AttributeName { get; set; }
        public string CategoryName { get; set; }
    }

    public class AttributeClientModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsEditable { get; set; }
    }

    public class CategoryClientModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsEditable { get; set; }
    }
}
