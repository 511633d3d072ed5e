/*
 * Minimal article: id, name, prefix index and VAT rate in percent.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class SimpleArticle
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string PrefixIndex { get; set; }

        public decimal PercentVatRate { get; set; }
    }
}
