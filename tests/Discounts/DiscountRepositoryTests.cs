/*
 * Reads a contractor's discounts through DiscountRepository after seeding three discount groups
 * around one contractor. It checks how an individual discount, the contractor's profile, the
 * special-rate flag, margin-control exclusions, minimum margins and change history combine per
 * group. The result is cut down to the seeded groups 3901-3903 before checking.
 */
using System;
using System.Linq;
using Dapper;
using GALBEVIA.Discounts.Repository.Repositories;
using SelroTro.MotoDB;
using Xunit;

namespace GALBEVIA.Tests.Discounts
{
    public class DiscountRepositoryTests
    {
        [Fact]
        public void IndividualDiscountOverridesProfileAndCarriesHistoryAndMargins()
        {
            // The profile gives group 3901 -5 and group 3902 7, and an individual row gives 3902
            // 12.5 with special rate T. Group 3903 has no profile or individual value and is
            // listed in bezpiecznik_brak. Only 3902 has a history row and a minimum margin (8.5).
            using (var connection = SVDBManager.OpenConnection())
                connection.Execute(@"delete from s_grupa_rabatowa where nr_grupy_rabatowej between 3901 and 3903;
                    delete from rabat_profil where nr_profilu = 3901; delete from kontrahent where kontr_id = 3901;
                    delete from rabat where kontr_id = 3901; delete from historia_rabat where kontr_id = 3901;
                    delete from uzytkownik where uzyt_id = 3901; delete from bezpiecznik_brak where kontr_id = 3901;
                    delete from kontr_min_marza where kontr_id = 3901;
                    insert into s_grupa_rabatowa values (3901), (3902), (3903);
                    insert into kontrahent (kontr_id, nazwa, nr_profilu_rabat) values (3901, 'Alfa', 3901);
                    insert into rabat_profil (nr_profilu, nr_grupy_rabatowej, wartosc) values (3901, 3901, -5), (3901, 3902, 7);
                    insert into rabat (kontr_id, nr_grupy_rabatowej, rabat_procentowy, kurs_specjalny) values (3901, 3902, 12.5, 'T');
                    insert into uzytkownik values (3901, 'Nowak Jan');
                    insert into historia_rabat (kontr_id, nr_grupy_rabatowej, uzyt_id, rabat_stan_poprzedni, data_zmiany)
                        values (3901, 3902, 3901, 10, '2030-01-02 10:00');
                    insert into bezpiecznik_brak values (3901, 3903);
                    insert into kontr_min_marza values (3901, 3902, 8.5);");

            var discounts = new DiscountRepository().GetDiscountsForContrahent(3901, 0, true)
                .Where(x => x.DiscountGroupId >= 3901 && x.DiscountGroupId <= 3903).OrderBy(x => x.DiscountGroupId).ToArray();

            // Group 3902's individual 12.5 wins over the profile's 7 and is reported with source
            // R. Groups 3901 and 3903 show source P with value 0, including 3901 despite the
            // profile's -5.
            Assert.Equal(new[] { 0m, 12.5m, 0m }, discounts.Select(x => x.DiscountValue));
            Assert.Equal(new[] { "P", "R", "P" }, discounts.Select(x => x.Source));
            Assert.Equal(new[] { "N", "T", "N" }, discounts.Select(x => x.SpecialRate));
            // Margin control is on unless the contractor and group appear in bezpiecznik_brak, so
            // only 3903 is false.
            Assert.Equal(new[] { true, true, false }, discounts.Select(x => x.MinMarginControl));
            Assert.Equal(new decimal?[] { null, 8.5m, null }, discounts.Select(x => x.MinMarginValue));
            var history = discounts[1].DiscountHistory.Single();
            // The history carries the previous value, the change time, and the changing user's id
            // and name joined from uzytkownik.
            Assert.Equal((10m, new DateTime(2030, 1, 2, 10, 0, 0), 3901, "Nowak Jan"),
                (history.PreviousDiscountGroupValue.Value, history.DateOfLastChangeToDiscountGroupValue.Value, history.UserWhoMadeChangeToDiscountGroup.Id, history.UserWhoMadeChangeToDiscountGroup.SurnameName));
            // A group without history rows gets an empty list, not null.
            Assert.Empty(discounts[0].DiscountHistory);
        }
    }
}
