/*
 * Search filter holding an optional local article id, name, prefix index, category id and
 * BaseLinker product id, plus two _IsDifferent flags. It can be built empty, from explicit values
 * or by copying an ArticleBaseLinker. IsEmpty and ToDebugString read it back.
 */
using System;
using System.Text;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;

namespace GALBEVIA.Integrations.BaseLinker.Common.Search
{
    
    [Serializable]
    public class ArticleBaseLinkerSearchCriteria : ISimpleArticleSearchFilters
    {
        /// <summary>
        /// Leaves ArticleId null, so instances from here or CreateEmpty pass IsEmpty. A call with
        /// no arguments binds here rather than to the all-optional constructor.
        /// </summary>
        public ArticleBaseLinkerSearchCriteria()
        {
        }

        public int? ArticleId
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string PrefixIndex
        {
            get;
            set;
        }

        public string CategoryId
        {
            get;
            set;
        }

        public string ProductId
        {
            get;
            set;
        }

        public bool PrefixIndex_IsDifferent
        {
            get;
            set;
        }

        public bool Name_IsDifferent
        {
            get;
            set;
        }

        /// <summary>
        /// artId defaults to 0, not null. Criteria built here, even as new
        /// ArticleBaseLinkerSearchCriteria(name: null), therefore report IsEmpty as false.
        /// </summary>
        public ArticleBaseLinkerSearchCriteria(int? artId = 0, string name = null, string prefixIndex = null, string categoryId = null, string productId=null, bool prefixIndex_IsDifferent = false, bool name_IsDifferent = false)
        {
            ArticleId = artId;
            Name = name;
            PrefixIndex = prefixIndex;
            CategoryId = categoryId;
            ProductId = productId;
            PrefixIndex_IsDifferent = prefixIndex_IsDifferent;
            Name_IsDifferent = name_IsDifferent;
        }

        public ArticleBaseLinkerSearchCriteria(ArticleBaseLinker article)
        {
            // A null article leaves every property at its default, so IsEmpty is true. Otherwise
            // ArticleId comes from the int ArtId and is never null.
            if (article == null) return;

            ArticleId = article.ArtId;
            Name = article.Name;
            PrefixIndex = article.PrefixIndex;
            CategoryId = article.CategoryId;
            ProductId = article.ProductId;
            PrefixIndex_IsDifferent = false;
            Name_IsDifferent = false;
        }

        public static ArticleBaseLinkerSearchCriteria CreateEmpty()
        {
            return new ArticleBaseLinkerSearchCriteria();
        }

        /// <summary>
        /// Only ArticleId, Name and PrefixIndex count. CategoryId, ProductId and the flags are
        /// ignored, and an ArticleId of 0 counts as set.
        /// </summary>
        public bool IsEmpty()
        {
            return ArticleId == null && string.IsNullOrEmpty(Name) && string.IsNullOrEmpty(PrefixIndex);
        }

        public string ToDebugString()
        {
            var debugStringBuilder = new StringBuilder();
            // Only ArticleId prints the word null when unset. Null strings print as nothing after
            // their label.
            debugStringBuilder.AppendLine("ArticleId: " + (ArticleId == null ? "null" : ArticleId.ToString()));
            debugStringBuilder.AppendLine("Name: " + Name);
            debugStringBuilder.AppendLine("PrefixIndex: " + PrefixIndex);
            debugStringBuilder.AppendLine("Category: " + CategoryId);
            debugStringBuilder.AppendLine("ProductId: " + ProductId);
            debugStringBuilder.AppendLine($"PrefixIndex_IsDifferent: {PrefixIndex_IsDifferent}");
            debugStringBuilder.AppendLine($"Name_IsDifferent: {Name_IsDifferent}");
            return debugStringBuilder.ToString();
        }
    }

}
