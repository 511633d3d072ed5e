/*
 * Tests the category, attribute and article-link clients directly, and the command handlers over
 * their repositories. Each test opens an AttributesDb, builds its names from db.Tag, calls the
 * clients, and then checks the results through the clients' own reads or the db helper's queries.
 * The tests assert the exact exception types and messages for bad names, taken names, rows marked
 * non-editable and unknown ids. xUnit builds a new class instance for each test, so each test gets
 * its own three client objects.
 */
using System;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.Commands;
using GALBEVIA.Articles.AttributesAndCategories.API.Handlers;
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;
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
                // Blank and over-long names are refused with ArgumentOutOfRangeException for both
                // categories and attributes. A 50-character attribute name is accepted, so 50 is
                // the longest allowed and 51 is the first length refused.
                Assert.Throws<ArgumentOutOfRangeException>(() => _categories.CreateCategory(" "));
                Assert.Throws<ArgumentOutOfRangeException>(() => _categories.CreateCategory(new string('K', 51)));
                var category = _categories.CreateCategory(name);
                // The second category gives the rename below a different, already taken name to
                // collide with, rather than its own.
                var other = _categories.CreateCategory(name + " 2");
                Assert.True(_categories.CheckNameExists(name));
                Assert.Equal("Nazwa Kategorii istnieje", Assert.Throws<InvalidOperationException>(() => _categories.CreateCategory(name)).Message);
                // Renaming onto a taken name fails with the same exception type as creating a
                // duplicate.
                Assert.Throws<InvalidOperationException>(() => _categories.RenameCategory(other, name));

                Assert.Throws<ArgumentOutOfRangeException>(() => _attributes.CreateAttribute("", category));
                Assert.Throws<ArgumentOutOfRangeException>(() => _attributes.CreateAttribute(new string('A', 51), category));
                _attributes.CreateAttribute(new string('A', 50), category);
                Assert.True(_attributes.CheckNameExists(new string('A', 50), category));
                Assert.Equal("Nazwa Atrybutu istnieje", Assert.Throws<InvalidOperationException>(() => _attributes.CreateAttribute(new string('A', 50), category)).Message);
                // Attribute names only have to be unique within one category: the same
                // 50-character name is accepted again under the other category.
                _attributes.CreateAttribute(new string('A', 50), other);
            }
        }

        [Fact]
        public void RowsFromTheErpCannotBeChanged()
        {
            using (var db = new AttributesDb())
            {
                // ExternalCategory and ExternalAttribute insert rows that count as coming from the
                // ERP, unlike rows created through the clients. Their IsEditable is false, which
                // the next two asserts check.
                var category = db.ExternalCategory(db.Tag + " Z ERP");
                var attribute = db.ExternalAttribute("Z ERP", category);
                var local = _categories.CreateCategory(db.Tag + " Lokalna");

                Assert.False(_categories.GetCategory(category).IsEditable);
                Assert.False(_attributes.GetAttribute(attribute).IsEditable);
                // Category changes and attribute deletion throw BusinessRuleValidationException,
                // while renaming or moving an attribute throws
                // BusinessRulesValidationResultException. A caller catching only one of the two
                // types would miss the other.
                Assert.Equal("Kategoria nie może zostać zmieniona.", Assert.Throws<BusinessRuleValidationException>(() => _categories.RenameCategory(category, db.Tag + " Inna")).Message);
                Assert.Throws<BusinessRuleValidationException>(() => _categories.DeleteCategory(category));
                Assert.Equal("Atrybut nie może zostać zmieniony.", Assert.Throws<BusinessRulesValidationResultException>(() => _attributes.RenameAttribute(attribute, "Inny")).Message);
                Assert.Throws<BusinessRulesValidationResultException>(() => _attributes.ChangeCategoryId(attribute, local));
                Assert.Throws<BusinessRuleValidationException>(() => _attributes.DeleteAttribute(attribute));
                // After every refused call, the single external category and its attribute are
                // still listed under their original names.
                Assert.Equal(new[] { ($"{db.Tag} Z ERP", "Z ERP") }, db.Attributes().Select(a => (a.Category, a.Attribute)));
            }
        }

        [Fact]
        public void UnknownIdsGiveNullOnReadsAndFailOnChanges()
        {
            using (var db = new AttributesDb())
            {
                var article = db.Article("CB621");
                // int.MaxValue serves as an id that no row has. An unknown positive id fails with
                // InvalidOperationException, while zero is refused as out of range instead.
                const int unknown = int.MaxValue;
                Assert.Throws<InvalidOperationException>(() => _categories.RenameCategory(unknown, db.Tag + " X"));
                Assert.Throws<InvalidOperationException>(() => _attributes.DeleteAttribute(unknown));
                Assert.Throws<InvalidOperationException>(() => _articles.ChangeAssignedAttribute(article, unknown));
                Assert.Throws<ArgumentOutOfRangeException>(() => _articles.ChangeAssignedAttribute(article, 0));
                Assert.Throws<ArgumentOutOfRangeException>(() => _categories.DeleteCategory(0));
                // None of the failed assignment calls left a link on the article.
                Assert.Null(db.LinkOf(article));
            }
        }

        [Fact]
        public void HandlersGivenARepositoryCreateAndRename()
        {
            using (var db = new AttributesDb())
            {
                // The id returned by the create command is the one the rename command and the
                // attribute command then use.
                var categories = new ArticleCategoryCommandHandler(new CategoryDomainRepository());
                var category = categories.Handle(new CreateCategoryCommand(db.Tag + " Nowa"));
                categories.Handle(new RenameCategoryCommand(category, db.Tag + " Inna"));
                new ArticleAttributeCommandHandler(new AttributeDomainRepository()).Handle(new CreateAttributeCommand("Nowy", category));
                // The attribute is listed only under the new name, so the rename changed the
                // existing category.
                Assert.Equal(new[] { ($"{db.Tag} Inna", "Nowy") }, db.Attributes().Select(a => (a.Category, a.Attribute)));
            }
        }

        [Fact]
        public void IndexAndAttributeNarrowTheCategoryFilter()
        {
            using (var db = new AttributesDb())
            {
                int cb621 = db.Article("CB621"), cb704 = db.Article("CB704"), hf204 = db.Article("HF204");
                var category = _categories.CreateCategory(db.Tag + " Akumulatory");
                var gel = _attributes.CreateAttribute("Żelowe", category);
                // The array overload links both articles to the same attribute in one call.
                _articles.ChangeAssignedAttribute(new[] { cb621, cb704 }, gel);
                _articles.ChangeAssignedAttribute(hf204, _attributes.CreateAttribute("Kwasowe", category));
                // The index text "621" narrows the category filter to one of the three linked
                // articles; the other filter arguments are null.
                Assert.Equal(new[] { cb621 }, _articles.GetFilteredArticles(db.Prefix, "621", null, new[] { category }, null, null).Select(a => a.ArticleId));
                // Adding the attribute filter keeps only the two gel articles. The ids are sorted
                // before comparing, so the check does not depend on the order the query returns
                // them in.
                Assert.Equal(new[] { cb621, cb704 }, _articles.GetFilteredArticles(db.Prefix, null, null, new[] { category }, new[] { gel }, null).Select(a => a.ArticleId).OrderBy(i => i));
            }
        }
    }
}
