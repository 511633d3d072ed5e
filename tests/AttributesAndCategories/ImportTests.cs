/*
 * Runs the CSV attribute import end to end. The Import helper writes the text to a temporary file,
 * attaches handlers to both import events, runs the import, deletes the file, and returns every
 * progress message together with the completion message. The tests then check those messages and
 * what reached the database through AttributesDb. The rows cover category names in different
 * casings, inactive and unknown articles, broken rows that stop the whole file, a wrong header or
 * missing field, cancellation, and a category name whose earlier category was deleted.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.Service.Import;
using SelroTro.Zwrotnica.AttributesAndCategories;
using Xunit;

namespace GALBEVIA.Tests.AttributesAndCategories
{
    /// <summary>Job 5: the CSV import, as the import-attributes verb and the import screen run it.</summary>
    public class ImportTests
    {
        /// <summary>
        /// The header the import expects; the schema test shows that a file with other column names
        /// is refused.
        /// </summary>
        const string Header = "category_name;attribute_name;prefiks;indeks\n";

        static (List<string> Progress, string Completed) Import(string csv, bool cancel = false)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, csv);
            // Cancel is set before Import starts, so the cancel test covers a cancellation that is
            // already requested when the run begins.
            var import = new AttributeImport { Cancel = cancel };
            var progress = new List<string>();
            string completed = null;
            import.ImportProgressChanged += (s, e) => progress.Add(e.Message);
            import.ImportCompleted += (s, e) => completed = e.Message;
            // The finally block deletes the temporary file even when Import throws.
            try { import.Import(path); }
            finally { File.Delete(path); }
            return (progress, completed);
        }

        [Fact]
        public void ImportCreatesMissingCategoriesAndAttributesAndLinksTheArticles()
        {
            using (var db = new AttributesDb())
            {
                // HF303 is inactive and NIEMA matches no article, yet the progress still reports
                // all five rows as imported.
                int cb621 = db.Article("CB621"), cb704 = db.Article("CB704"), hf204 = db.Article("HF204"), inactive = db.Article("HF303", active: false);
                new CategoryClient().CreateCategory(db.Tag + " Filtry");
                var t = db.Tag;
                var result = Import(Header +
                    $"{t} Akumulator;Akcesoria;{db.Prefix};CB621\n" +
                    $"{t} AKUMULATOR;12V;{db.Prefix};CB704\n" +
                    $"{t} FILTRY;Oleju;{db.Prefix};HF204\n" +
                    $"{t} FILTRY;Oleju;{db.Prefix};HF303\n" +
                    $"{t} Akumulator;Akcesoria;{db.Prefix};NIEMA\n");

                Assert.Equal("Import Zakończony sukcesem.", result.Completed);
                Assert.Contains("Zaimportowano 5 z 5", result.Progress);
                // Categories are matched without regard to case. The two battery rows in different
                // casings end up in one category. The FILTRY rows join the existing Filtry, which
                // keeps its stored casing.
                Assert.Equal(new[] { $"{t} Akumulator", $"{t} Filtry" }, db.Categories());
                Assert.Equal(new[] { ($"{t} Akumulator", "12V"), ($"{t} Akumulator", "Akcesoria"), ($"{t} Filtry", "Oleju") },
                    db.Attributes().Select(a => (a.Category, a.Attribute)));
                Assert.Equal("Akcesoria", db.LinkOf(cb621));
                Assert.Equal("12V", db.LinkOf(cb704));
                Assert.Equal("Oleju", db.LinkOf(hf204));
                // The inactive article gets no link even though its row was counted.
                Assert.Null(db.LinkOf(inactive));
            }
        }

        [Fact]
        public void RowOfCategoriesStoredInTwoCasingsIsLinked()
        {
            using (var db = new AttributesDb())
            {
                int hf204 = db.Article("HF204");
                new CategoryClient().CreateCategory(db.Tag + " Filtry");
                new CategoryClient().CreateCategory(db.Tag + " FILTRY");

                // The lower-case name matches both stored casings of the category; the import
                // still succeeds and links the article.
                var result = Import(Header + $"{db.Tag} filtry;Oleju;{db.Prefix};HF204\n");

                Assert.Equal("Import Zakończony sukcesem.", result.Completed);
                Assert.Equal("Oleju", db.LinkOf(hf204));
            }
        }

        [Fact]
        public void RefusedFileReportsEveryBrokenRowAndWritesNothing()
        {
            using (var db = new AttributesDb())
            {
                var result = Import(Header +
                    $";Bez kategorii;{db.Prefix};CB621\n" +
                    $"{db.Tag} Akumulator;{new string('A', 51)};{db.Prefix};CB704\n" +
                    $"{db.Tag} Akumulator;Akcesoria;{db.Prefix};CB704\n");

                Assert.Equal("Import Zakończony niepowodzeniem.", result.Completed);
                // All rows are validated before anything is written. Each broken row gets its own
                // progress message, in file order, and the valid third row is not written either.
                Assert.Equal(2, result.Progress.Count);
                Assert.Contains("Kategoria musi mieć nazwę!", result.Progress[0]);
                Assert.Contains("Atrybut nie może przekraczać 50 znaków.", result.Progress[1]);
                Assert.Empty(db.Categories());
            }
        }

        [Fact]
        public void FileWithWrongHeaderOrMissingFieldShowsTheSchema()
        {
            // A wrong header and a row with only three fields both fail the same way, with the
            // expected schema shown among the progress messages.
            foreach (var csv in new[] { "kategoria;atrybut;prefiks;indeks\nA;B;C;D\n", Header + "A;B;C\n" })
            {
                var result = Import(csv);
                Assert.Equal("Import Zakończony niepowodzeniem.", result.Completed);
                Assert.Contains(result.Progress, m => m.StartsWith("Prawidłowy plik importu powinien mieć następujący schemat"));
            }
        }

        [Fact]
        public void CancelledImportIsReportedAsFailureAndWritesNothing()
        {
            using (var db = new AttributesDb())
            {
                var result = Import(Header + $"{db.Tag} Akumulator;Akcesoria;{db.Prefix};CB621\n", cancel: true);

                // A cancelled run reports the user-abort message in the progress, then completes
                // as a failure without writing anything.
                Assert.Contains("Import Przerwany przez użytkownika !!!", result.Progress);
                Assert.Equal("Import Zakończony niepowodzeniem.", result.Completed);
                Assert.Empty(db.Categories());
            }
        }

        [Fact]
        public void DeletedCategoryIsCreatedAnewByTheImport()
        {
            using (var db = new AttributesDb())
            {
                var categories = new CategoryClient();
                var deleted = categories.CreateCategory(db.Tag + " Stara");
                categories.DeleteCategory(deleted);

                // A deleted category does not block its name. The import creates a new category
                // with a different id, and only the imported attribute sits under it.
                Import(Header + $"{db.Tag} Stara;Nowy;{db.Prefix};CB621\n");

                var created = categories.GetCategories().Single(c => c.Name == db.Tag + " Stara");
                Assert.NotEqual(deleted, created.Id);
                Assert.Equal(new[] { "Nowy" }, new AttributeClient().GetAttributesByCategoryId(created.Id).Select(a => a.Name));
            }
        }
    }
}
