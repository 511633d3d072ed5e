/*
 * Checks contest marking and the contest report of ContestService against a seeded database. xUnit
 * builds a new instance per test, so the constructor runs before each one. It deletes and
 * re-inserts a fixed set of rows with ids 3901-3909: two contractors, three articles, three sale
 * documents with five lines, and the articles that belong to contests 3901 and 3902. The first
 * test lets the service write contest_position rows; the second writes them itself and reads the
 * report back.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Dapper;
using GALBEVIA.Contest.API;
using SelroTro.MotoDB;
using Xunit;
using static GALBEVIA.Tests.Db;

namespace GALBEVIA.Tests.Contest
{
    public class ContestServiceTests
    {
        public ContestServiceTests()
        {
            // Forces the static constructor of that Startup type to run before any SQL is issued.
            RuntimeHelpers.RunClassConstructor(typeof(GALBEVIA.Integrations.BaseLinker.Domain.Startup).TypeHandle);
            // Rows are removed children first, so rows that refer to others go before them.
            // Position 3901 (BOS, 3 x 2.50) is the only line tied to a warehouse document. 3903 is
            // a FEB line whose article is in no contest, and 3905 sits on FV/3, issued an hour
            // after FV/1.
            Sql(@"delete from contest_position where contest_id in (3901, 3902) or position_id between 3901 and 3909;
                  delete from contest_article where contest_id in (3901, 3902);
                  delete from pozycja where poz_id between 3901 and 3909;
                  delete from dokument_sp where doksp_id between 3901 and 3909;
                  delete from dokument_mag where dokmag_id = 3901;
                  delete from artykul where art_id between 3901 and 3909;
                  delete from kontrahent where kontr_id between 3901 and 3909;
                  insert into kontrahent (kontr_id, nazwa, nip) values (3901, 'Alfa', '111'), (3902, 'Beta', '222');
                  insert into artykul (art_id, prefiks, indeks) values (3901, 'BOS', 'B1'), (3902, 'NGK', 'N1'), (3903, 'FEB', 'F1');
                  insert into dokument_mag (dokmag_id, nr_fakt_dostawcy) values (3901, 'MP/1');
                  insert into dokument_sp (doksp_id, numer, kontr_id, data_wystawienia) values
                      (3901, 'FV/1', 3901, '2030-03-31 23:00'), (3902, 'FV/2', 3902, '2030-03-10'), (3903, 'FV/3', 3901, '2030-04-01');
                  insert into pozycja (poz_id, doksp_id, dokmag_id, art_id, ilosc, cena) values
                      (3901, 3901, 3901, 3901, 3, 2.50), (3902, 3901, null, 3902, 2, 10), (3903, 3901, null, 3903, 1, 99),
                      (3904, 3902, null, 3901, 4, 1.25), (3905, 3903, null, 3901, 1, 100);
                  insert into contest_article (contest_id, article_id) values (3901, 3901), (3901, 3902), (3902, 3902);");
        }

        [Fact]
        public void MarksEachPositionOncePerContestAndSkipsPositionsWithoutOne()
        {
            // Document 3901 is FV/1. Its BOS line falls in contest 3901, its NGK line in both
            // contests, and its FEB line in none, giving three marks and nothing for position
            // 3903.
            new ContestService().AddContestMakrsForSaleDocument(3901);

            using (var connection = SVDBManager.OpenConnection())
            {
                var marks = connection.Query<(int, int)>(
                    "select contest_id, position_id from contest_position where position_id between 3901 and 3909 order by 1, 2").ToArray();
                Assert.Equal(new[] { (3901, 3901), (3901, 3902), (3902, 3902) }, marks);
            }
        }

        [Fact]
        public void ReportSumsValuePerContractorWithinDatesAndPrefixes()
        {
            // Marks are inserted directly, so the report does not depend on the marking code.
            Sql("insert into contest_position (contest_id, position_id) values (3901, 3901), (3901, 3902), (3901, 3904), (3901, 3905), (3902, 3902)");
            var service = new ContestService();

            // An empty prefix array takes all articles. FV/1 is issued at 23:00 on the end day and
            // still counts, so the whole end day is included. Alfa gets 3 x 2.50 + 2 x 10 = 27.50
            // and Beta 4 x 1.25 = 5.00, while FV/3, issued the day after, is left out.
            var report = service.GenerateContestRaport(3901, new DateTime(2030, 3, 1), new DateTime(2030, 3, 31), new string[0])
                .OrderBy(x => x.ContrahentName).ToArray();

            Assert.Equal(new[] { "Alfa", "Beta" }, report.Select(x => x.ContrahentName));
            Assert.Equal("111", report[0].ContrahentNip);
            Assert.Equal(27.50m, report[0].TotalScore);
            var position = report[0].Positions.Single(x => x.Prefiks == "BOS");
            // MPDeliveryNr comes from the warehouse document linked to the line.
            Assert.Equal(("B1", 3, 2.50m, "FV/1", "MP/1"), (position.Indeks, position.Amount, position.Price, position.DocumentNr, position.MPDeliveryNr));
            Assert.Equal(5.00m, report[1].TotalScore);

            // With the range widened to take in FV/3, the NGK prefix still leaves only Alfa's 2 x
            // 10 = 20. FV/3's line is BOS, and Beta has no NGK line, so Beta drops out.
            var ngkOnly = service.GenerateContestRaport(3901, new DateTime(2030, 3, 1), new DateTime(2030, 4, 30), new[] { "NGK" }).Single();
            Assert.Equal(20m, ngkOnly.TotalScore);
            // A range with no documents yields an empty result, and null prefixes are accepted.
            Assert.Empty(service.GenerateContestRaport(3901, new DateTime(2031, 1, 1), new DateTime(2031, 1, 2), null));
        }
    }
}
