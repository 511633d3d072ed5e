using System;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules;
using SelroTro.Zwrotnica.AttributesAndCategories;
using Xunit;

namespace GALBEVIA.Tests.AttributesAndCategories
{
    /// <summary>
    /// The rules the handlers behind jobs 3 and 4 rest on, reached through the gateway clients.
    /// </summary>
    public class ClientsTests
    {
        readonly CategoryClient _categories = new CategoryClient();
        readonly AttributeClient _attributes = new AttributeClient();
        readonly ArticleToAttributeMapClient _articles = new ArticleToAttributeMapClient();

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
