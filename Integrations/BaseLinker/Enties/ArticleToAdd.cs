/*
 * Plain settable data holder pairing a SKU and product id with a storage-availability flag.
 */
namespace GALBEVIA.Integrations.BaseLinker.Enties
{
    public class ArticleToAdd
    {
        public string SKU { get; set; }

        public string ProductId { get; set; }

        public bool IsAvailableInStorage { get; set; }
    }
}
