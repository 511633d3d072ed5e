/*
 * Imports rows that each name an article prefix and index, a category and an attribute. This runs
 * in three steps in a fixed order: missing categories are added, then missing attributes under
 * them, then maps linking articles to attributes. Each later step re-reads categories with their
 * attributes through the category service, so it sees what the earlier steps stored. Category
 * names are matched case-insensitively against stored ones, and attribute names case-sensitively.
 * Rows whose article is not among active unmapped articles, or whose attribute cannot be resolved,
 * are skipped.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Commands.Import;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Service;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers
{
    public class ImportCommandHandler : ICommandHandler<ImportCommand>
    {
        private IArticleMapRepository _articleMapRepository;
        private IAttributeRepository _attributes;
        private ICategoryRepository _categories;
        private ICategoryService _categoriesService;
        private IArticleService _articleService;
        private ICategoryIdGenerator _categoryIdGenerator;
        private IAttributeIdGenerator _attributeIdGenerator;

        /// <summary>
        /// All seven collaborators are created here; none is injected.
        /// </summary>
        public ImportCommandHandler()
        {
            _attributes = new AttributeDomainRepository();
            _categories = new CategoryDomainRepository();
            _categoryIdGenerator = new CategoryIdGenerator();
            _attributeIdGenerator = new AttributeIdGenerator();
            _articleMapRepository = new ArticleDomainRepository();
            _categoriesService = new CategoryService();
            _articleService = new ArticleService();
        }
        public void Handle(ImportCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt polecenia");
            }

            // Categories go first, since attributes are only created under categories returned by
            // the service.
            ImportCategories(command.Data.Select(c => c.CategoryName));
            ImportAttributes(GetImportDictionary(command.Data));
            ImportArticlesMapping(command.Data);
        }

        private void ImportCategories(IEnumerable<string> categoriesInput)
        {
            var existingCategories = _categoriesService.GetExisting();
            var categories = new List<Category>();
            // Distinct is case-sensitive, so "Red" and "red" both reach the loop, and the second
            // Any against the pending list keeps only "Red". Names already stored, in any case,
            // are skipped by the first Any.
            foreach (var categoryName in categoriesInput.Distinct())
            {
                if (!existingCategories.Any(c => c.Name.ToLower() == categoryName.ToLower()) && !categories.Any(c => c.Name.ToLower() == categoryName.ToLower()))
                {
                    categories.Add(new Category(_categoryIdGenerator, categoryName));
                }
            }
            // All new categories are added in one call, which may be an empty array when nothing
            // is new.
            _categories.Add(categories.ToArray());
        }

        private void ImportAttributes(Dictionary<string, List<string>> categoryAtributeInput)
        {
            // This is read after ImportCategories has added its categories, so it covers the new
            // ones too.
            var categoriesWithAttributes = _categoriesService.GetExistingWithAttrributes();
            var attributes = new List<Domain.Model.Attribute>();
            foreach (var categoryWithAttributes in categoriesWithAttributes)
            {
                // Category keys are matched case-insensitively here; input keys differing only in
                // case share the one category, so their attribute names are joined.
                var newAttributesNames = categoryAtributeInput.Where(ca => ca.Key.ToLower() == categoryWithAttributes.Key.Name.ToLower()).SelectMany(ca => ca.Value).ToList();
                if (newAttributesNames == null) newAttributesNames = new List<string>();
                var alreadyExistAttributes = categoryWithAttributes.Value;
                // Except compares names exactly and drops duplicates: with "Size" stored and
                // "Size" and "size" in the input, only "size" is added.
                var namesToadd = newAttributesNames.Except(alreadyExistAttributes.Select(a => a.Name));
                // Categories with no matching input key yield an empty list and add nothing.
                var newAttributesToAdd = PrepareNewLocalAtttributes(namesToadd, categoryWithAttributes.Key.Id);
                attributes.AddRange(newAttributesToAdd);
            }
            // One batched Add covers the new attributes of every category.
            _attributes.Add(attributes.ToArray());
        }

        private List<Domain.Model.Attribute> PrepareNewLocalAtttributes(IEnumerable<string> newAttribNames, int categoryId)
        {
            var attributes = new List<Domain.Model.Attribute>();
            foreach (var name in newAttribNames)
            {
                attributes.Add(new Domain.Model.Attribute(_attributeIdGenerator, name, categoryId));
            }
            return attributes;
        }

        private Dictionary<string, List<string>> GetImportDictionary(List<ImportRequest> data)
        {
            var categoryAtributeInput = new Dictionary<string, List<string>>();
            // Keys are the exact category names from the rows, so "Red" and "red" become separate
            // keys, and the attribute names under each key are de-duplicated.
            foreach (var cat in data.Select(d => d.CategoryName).Distinct())
            {
                var attriebutes = data.Where(d => d.CategoryName == cat).Select(d => d.AttributeName).Distinct().ToList();
                categoryAtributeInput.Add(cat, attriebutes);
            }
            return categoryAtributeInput;
        }

        private void ImportArticlesMapping(List<ImportRequest> data)
        {
            var categoriesWithAttributes = _categoriesService.GetExistingWithAttrributes();
            // Each distinct prefix triggers one lookup of unmapped articles.
            var prefixes = data.Select(d => d.Prefix).Distinct().ToList();
            var mergedData = new List<ArticleToAttributeMap>();

            foreach (var prefix in prefixes)
            {
                // Only active articles not yet mapped for this prefix are fetched, so already linked
                // articles are never re-linked by an import.
                var notMappedArticle = _articleService.GetNotMapped(new List<string> { prefix }, activeOnly: true);

                foreach (var row in data.Where(i => i.Prefix == prefix))
                {
                    // 1. Indentyfikacja artykułu
                    var articleId = notMappedArticle.Where(notMapped => notMapped.Index == row.Index).Select(a => a.Id).SingleOrDefault();
                    // Zero marks an article not found among the active unmapped ones, and that row
                    // is skipped.
                    if (articleId == 0)
                    {
                        continue;
                    }

                    //2. Indentyfikacja kategorii w atrybucie
                    // Stored categories differing only in case all got the attribute above, so the
                    // first of them is taken.
                    var attributeId = categoriesWithAttributes.Where(cat => cat.Key.Name.ToLower() == row.CategoryName.ToLower()).Select(cat => cat.Value).FirstOrDefault()?.Where(a => a.Name == row.AttributeName).Select(a => (int?)a.Id).SingleOrDefault();

                    // attributeId is null when no stored category matches the row's name, through
                    // the null-conditional. It is also null when no attribute in that category has
                    // exactly the row's attribute name.
                    if (articleId != 0 && attributeId != null)
                    {
                        // A new map is built rather than loaded, as the article came from the
                        // unmapped list.
                        var articleMap = new ArticleToAttributeMap(articleId);
                        articleMap.ChangeAttributeAssignation(attributeId.Value);
                        mergedData.Add(articleMap);
                    }
                }
            }
            // Maps from every prefix are saved together in one call after all rows are processed.
            _articleMapRepository.Save(mergedData.ToArray());
        }
    }
}
