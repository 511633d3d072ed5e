using System;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules;
using SelroTro.Zwrotnica.AttributesAndCategories;
using Xunit;

namespace GALBEVIA.Tests.AttributesAndCategories
{
    /// <summary>
    /// The back end of jobs 3 and 4 as the screens reach it, through the gateway clients, and the
    /// rules its handlers rest on.
    /// </summary>
    public class ClientsTests
    {
        readonly CategoryClient _categories = new CategoryClient();
        readonly AttributeClient _attributes = new AttributeClient();
        readonly ArticleToAttributeMapClient _articles = new ArticleToAttributeMapClient();

        [Fact]
        public void TreeCreatesRenamesMovesAndDeletes()
        {
            using (var db = new AttributesDb())
            {
                var first = _categories.CreateCategory(db.Tag + " Nowa Kategoria 1");
                var second = _categories.CreateCategory(db.Tag + " Druga");
                var attribute = _attributes.CreateAttribute("Nowy Atrybut 1", first);

                _categories.RenameCategory(first, db.Tag + " Akumulatory");
                _attributes.RenameAttribute(attribute, "Żelowe");
                _attributes.ChangeCategoryId(attribute, second);

                var pair = new AttributeCategoryClient().GetAttributeAndCategoryByAttributeId(attribute);
                Assert.Equal(db.Tag + " Druga", pair.Category.Name);
                Assert.Equal("Żelowe", pair.Attribute.Name);
                Assert.Empty(_attributes.GetAttributesByCategoryId(first));

                _attributes.DeleteAttribute(attribute);
                _categories.DeleteCategory(first);
                Assert.Null(_attributes.GetAttribute(attribute));
                Assert.Null(_categories.GetCategory(first));
                Assert.Equal(new[] { db.Tag + " Druga" }, _categories.GetCategories().Where(c => c.Name.StartsWith(db.Tag)).Select(c => c.Name));
            }
        }

        [Fact]
        public void ArticleGridFiltersAndAssignsAttributes()
        {
            using (var db = new AttributesDb())
            {
                int cb621 = db.Article("CB621"), cb704 = db.Article("CB704"), hf204 = db.Article("HF204");
                db.Article("CB999", active: false);
                var category = _categories.CreateCategory(db.Tag + " Akumulator");
                var gel = _attributes.CreateAttribute("Żelowe", category);

                _articles.ChangeAssignedAttribute(new[] { cb621, cb704 }, gel);

                Assert.Equal(new[] { cb621, cb704 }, _articles.GetArticlesByAttributeIds(new[] { gel }).Select(a => a.ArticleId).OrderBy(i => i));
                var inCategoryByIndex = _articles.GetFilteredArticles(db.Prefix, "704", null, new[] { category }, null, null);
                Assert.Equal(new[] { cb704 }, inCategoryByIndex.Select(a => a.ArticleId));
                Assert.Equal("Żelowe", inCategoryByIndex[0].AttributeName);
                Assert.Equal(db.Tag + " Akumulator", inCategoryByIndex[0].CategoryName);
                Assert.Equal(new[] { hf204 }, _articles.GetFilteredArticles(db.Prefix, null, null, null, null, false).Select(a => a.ArticleId));

                _articles.ChangeAssignedAttribute(cb621, null);
                Assert.Null(db.LinkOf(cb621));
                Assert.Equal(new[] { cb704 }, _articles.GetFilteredArticles(db.Prefix, null, null, null, new[] { gel }, true).Select(a => a.ArticleId));
            }
        }

        [Fact]
        public void NamesMustBeNonBlankAtMostFiftyLongAndFree()
        {
            using (var db = new AttributesDb())
            {
                var name = db.Tag + " Kategoria";
                Assert.Throws<ArgumentOutOfRangeException>(() => _categories.CreateCategory(" "));
                Assert.Throws<ArgumentOutOfRangeException>(() => _categories.CreateCategory(new string('K', 51)));
                var category = _categories.CreateCategory(name);
                var other = _categories.CreateCategory(name + " 2");
                Assert.True(_categories.CheckNameExists(name));
                Assert.Equal("Nazwa Kategorii istnieje", Assert.Throws<InvalidOperationException>(() => _categories.CreateCategory(name)).Message);
                Assert.Throws<InvalidOperationException>(() => _categories.RenameCategory(other, name));

                Assert.Throws<ArgumentOutOfRangeException>(() => _attributes.CreateAttribute("", category));
                Assert.Throws<ArgumentOutOfRangeException>(() => _attributes.CreateAttribute(new string('A', 51), category));
                _attributes.CreateAttribute(new string('A', 50), category);
                Assert.True(_attributes.CheckNameExists(new string('A', 50), category));
                Assert.Equal("Nazwa Atrybutu istnieje", Assert.Throws<InvalidOperationException>(() => _attributes.CreateAttribute(new string('A', 50), category)).Message);
                _attributes.CreateAttribute(new string('A', 50), other);
            }
        }

        [Fact]
        public void RowsFromTheErpCannotBeChanged()
        {
            using (var db = new AttributesDb())
            {
                var category = db.ExternalCategory(db.Tag + " Z ERP");
                var attribute = db.ExternalAttribute("Z ERP", category);
                var local = _categories.CreateCategory(db.Tag + " Lokalna");

                Assert.False(_categories.GetCategory(category).IsEditable);
                Assert.False(_attributes.GetAttribute(attribute).IsEditable);
                Assert.Equal("Kategoria nie może zostać zmieniona.", Assert.Throws<BusinessRuleValidationException>(() => _categories.RenameCategory(category, db.Tag + " Inna")).Message);
                Assert.Throws<BusinessRuleValidationException>(() => _categories.DeleteCategory(category));
                Assert.Equal("Atrybut nie może zostać zmieniony.", Assert.Throws<BusinessRulesValidationResultException>(() => _attributes.RenameAttribute(attribute, "Inny")).Message);
                Assert.Throws<BusinessRulesValidationResultException>(() => _attributes.ChangeCategoryId(attribute, local));
                Assert.Throws<BusinessRuleValidationException>(() => _attributes.DeleteAttribute(attribute));
                Assert.Equal(new[] { ($"{db.Tag} Z ERP", "Z ERP") }, db.Attributes().Select(a => (a.Category, a.Attribute)));
            }
        }

        [Fact]
        public void UnknownIdsGiveNullOnReadsAndFailOnChanges()
        {
            using (var db = new AttributesDb())
            {
                var article = db.Article("CB621");
                const int unknown = int.MaxValue;
                Assert.Null(_categories.GetCategory(unknown));
                Assert.Null(_attributes.GetAttribute(unknown));
                Assert.Null(new AttributeCategoryClient().GetAttributeAndCategoryByAttributeId(unknown));
                Assert.Throws<InvalidOperationException>(() => _categories.RenameCategory(unknown, db.Tag + " X"));
                Assert.Throws<InvalidOperationException>(() => _attributes.DeleteAttribute(unknown));
                Assert.Throws<InvalidOperationException>(() => _articles.ChangeAssignedAttribute(article, unknown));
                Assert.Throws<ArgumentOutOfRangeException>(() => _articles.ChangeAssignedAttribute(article, 0));
                Assert.Throws<ArgumentOutOfRangeException>(() => _categories.DeleteCategory(0));
                Assert.Null(db.LinkOf(article));
            }
        }
    }
}
