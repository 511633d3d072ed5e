using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using SelroTro.MotoDB;

namespace GALBEVIA.Tests.AttributesAndCategories
{
    /// <summary>
    /// The rows of one test: articles under a prefix of its own, categories and attributes whose
    /// names start with its tag; all removed at the end.
    /// </summary>
    public sealed class AttributesDb : IDisposable
    {
        /// <summary>
        /// Eight characters: "T" and the first seven hex digits of a new Guid. Every name this test
        /// creates starts with it, so the like-queries below and Dispose touch only this test's
        /// rows.
        /// </summary>
        public readonly string Tag = "T" + Guid.NewGuid().ToString("N").Substring(0, 7);
        private readonly List<int> _articleIds = new List<int>();

        /// <summary>
        /// Articles get the tag as their prefix, so filtering by this prefix shows only this test's
        /// articles.
        /// </summary>
        public string Prefix => Tag;

        public int Article(string index, bool active = true) =>
            Run(c =>
            {
                // The next id is max + 1, and 1 on an empty table through coalesce.
                var id = c.ExecuteScalar<int>("select coalesce(max(art_id), 0) + 1 from mbiz.artykul");
                // prefiks_indeks holds the prefix joined to the index, for example the tag
                // followed by "CB621". aktywny is stored as "T" or "N".
                c.Execute("insert into mbiz.artykul (art_id, nazwa, prefiks, indeks, prefiks_indeks, aktywny) values (:id, :name, :Prefix, :index, :prefixIndex, :active)",
                    new { id, name = "Artykuł " + index, Prefix, index, prefixIndex = Prefix + index, active = active ? "T" : "N" });
                _articleIds.Add(id);
                return id;
            });

        /// <summary>A category or attribute as the ERP's own import leaves it: with an external id.</summary>
        public int ExternalCategory(string name) =>
            Run(c => c.ExecuteScalar<int>("insert into mbiz.artykul_category (category_id, category_name, external_id, create_date) values (nextval('mbiz.artykul_category_category_id_seq'), :name, 7, now()) returning category_id", new { name }));

        /// <summary>
        /// external_id 7 makes the row look imported from the ERP, which the tests expect to be
        /// read-only.
        /// </summary>
        public int ExternalAttribute(string name, int categoryId) =>
            Run(c => c.ExecuteScalar<int>("insert into mbiz.artykul_atrybut (attribute_id, attribute_name, category_id, external_id, create_date) values (nextval('mbiz.artykul_atrybut_attribute_id_seq'), :name, :categoryId, 7, now()) returning attribute_id", new { name, categoryId }));

        /// <summary>
        /// Sorted by category, then attribute, with deleted rows left out, so tests can compare
        /// whole sequences.
        /// </summary>
        public List<(string Category, string Attribute, int Id)> Attributes() =>
            Run(c => c.Query<(string, string, int)>("select c.category_name, a.attribute_name, a.attribute_id from mbiz.artykul_atrybut a join mbiz.artykul_category c using (category_id) where c.category_name like :tag and not a.deleted and not c.deleted order by 1, 2",
                new { tag = Tag + "%" }).ToList());

        public List<string> Categories() =>
            Run(c => c.Query<string>("select category_name from mbiz.artykul_category where category_name like :tag and not deleted order by 1", new { tag = Tag + "%" }).ToList());

        /// <summary>Attribute name linked to the article, or null.</summary>
        public string LinkOf(int articleId) =>
            Run(c => c.QuerySingleOrDefault<string>("select a.attribute_name from mbiz.artykul_atrybut_map m join mbiz.artykul_atrybut a using (attribute_id) where m.art_id = :articleId", new { articleId }));

        public void Dispose() =>
            Run(c =>
            {
                // Skipped when the test made no articles. Links go before the articles they point
                // at.
                if (_articleIds.Count > 0)
                    c.Execute("delete from mbiz.artykul_atrybut_map where art_id in :ids; delete from mbiz.artykul where art_id in :ids", new { ids = _articleIds });
                // Attributes go before their categories. This also catches ERP rows and rows the
                // import made under this test's categories.
                c.Execute("delete from mbiz.artykul_atrybut where category_id in (select category_id from mbiz.artykul_category where category_name like :tag)", new { tag = Tag + "%" });
                return c.Execute("delete from mbiz.artykul_category where category_name like :tag", new { tag = Tag + "%" });
            });

        /// <summary>
        /// Each call opens its own connection and closes it when the work returns.
        /// </summary>
        private static T Run<T>(Func<System.Data.IDbConnection, T> work)
        {
            using (var connection = SVDBManager.OpenConnection())
                return work(connection);
        }
    }
}
