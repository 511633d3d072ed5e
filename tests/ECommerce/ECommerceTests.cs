/*
 * Runs the e-commerce settings service, the token manager and the contractor address migration
 * against the database. Settings are written through one ECommerceSettingsService and read back
 * through fresh instances. The token test stores credentials through the same service before
 * TokenManager checks them. The migration test runs MigrateContractors, the log, the saved address
 * ids and the rollback, in that order, on two seeded contractors.
 */
using System;
using System.IO;
using System.Linq;
using Dapper;
using GALBEVIA.ECommerce.Migration;
using GALBEVIA.ECommerce.Service;
using GALBEVIA.ECommerce.Token;
using SelroTro.MotoDB;
using Xunit;

namespace GALBEVIA.Tests.ECommerce
{
    public class ECommerceTests
    {
        /// <summary>
        /// UTF-8 bytes to Base64; the stored login and password, and the token's user name, are in
        /// this form.
        /// </summary>
        static string Base64(string text) => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));

        [Fact]
        public void SettingWrittenThroughServiceShowsOnNextRead()
        {
            // Inserts profile 97001 only if it is absent, so reruns do not fail on the key.
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute("insert into mbiz.s_profil_rabatowy values (97001, 'Profil testowy') on conflict do nothing");
            var service = new ECommerceSettingsService();
            // A new Guid per run, so reading it back proves this run's write.
            var name = "Rabat " + Guid.NewGuid();
            service.DiscountProfileName = name;
            // Flipping twice and keeping the middle value lets the test pass whatever was stored
            // before; the stored result is !shown.
            service.ShowMigrator = !service.ShowMigrator;
            var shown = service.ShowMigrator;
            service.ShowMigrator = !shown;

            // Fresh instances read from the database, not from the instance that wrote.
            Assert.Equal(name, new ECommerceSettingsService().DiscountProfileName);
            Assert.Equal(!shown, new ECommerceSettingsService().ShowMigrator);
            Assert.Equal("Profil testowy", service.GetDiscountProfileNames()[97001]);

            // A name that is no setting, and a value of another type than the setting's, are refused and not stored.
            Assert.Throws<InvalidOperationException>(() => service.SetSetting("NoSuchSetting", "x"));
            Assert.Throws<ArgumentException>(() => service.SetSetting("ShowMigrator", "tak"));
            // Only the ShowMigrator row comes back, still holding !shown as bool text (True or
            // False). The unknown key got no row, and the refused string did not overwrite the
            // value.
            using (var conn = SVDBManager.OpenConnection())
                Assert.Equal(new[] { (!shown).ToString() }, conn.Query<string>("select setting_value from mbiz.ecommerce_settings where setting_key in ('NoSuchSetting', 'ShowMigrator')"));
        }

        [Fact]
        public void TokenOnlyForStoredLoginAndDecodesToItsUser()
        {
            // Login and password are saved Base64-encoded.
            new ECommerceSettingsService().SaveSettings(new System.Collections.Generic.Dictionary<string, object>
                { ["Login"] = Base64("sklep-test"), ["Password"] = Base64("haslo") });

            // A wrong password yields no token instead of throwing.
            Assert.Null(TokenManager.CreateToken("sklep-test", "inne"));
            var token = TokenManager.DecodeToken(TokenManager.CreateToken("sklep-test", "haslo"));
            // The decoded user name is the stored Base64 form, not the plain login.
            Assert.Equal(Base64("sklep-test"), token.UserName);
            Assert.False(TokenManager.IsTokenExpired(token.ExpirationDateUtc));
            // A malformed token decodes to null rather than throwing.
            Assert.Null(TokenManager.DecodeToken("nie.jest.tokenem"));
        }

        [Fact]
        public void MigrationMovesAddressesReportsMissingOnesAndRollsBackFromSavedIds()
        {
            // Removes files of this name pattern left in the base directory by earlier runs.
            foreach (var old in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "LogiMigracja_AddressIds*.logs"))
                File.Delete(old);
            using (var conn = SVDBManager.OpenConnection())
            {
                conn.Execute("delete from mbiz.kontrahent_adres where kontr_id in (97001, 97002); delete from mbiz.kontrahent where kontr_id in (97001, 97002)");
                // 97001 has a full address and 97002 none, so one migrates and the other is
                // reported.
                conn.Execute("insert into mbiz.kontrahent (kontr_id, nazwa, ulica, kod_pocztowy, miejscowosc) values " +
                    "(97001, 'Z adresem', 'Polna 1', '00-001', 'Warszawa'), (97002, 'Bez adresu', null, null, null)");

                var errors = ECommerceMigration.MigrateContractors();
                Assert.Contains(errors, e => e.ContractorId == 97002);
                Assert.DoesNotContain(errors, e => e.ContractorId == 97001);
                Assert.Equal("Warszawa", conn.QuerySingle<string>("select miejscowosc from mbiz.kontrahent_adres where kontr_id = 97001"));
                // SaveMigrationLog returns the path of the log it wrote, and the missing
                // contractor's id appears in it.
                Assert.Contains("97002", File.ReadAllText(ECommerceMigration.SaveMigrationLog()));

                // The ids are saved, read back from JSON, and then used by the rollback, which
                // removes the address row created for 97001.
                ECommerceMigration.SaveNewlyCreatedAddressIds();
                ECommerceMigration.RestoreAddressIdsFromJson();
                ECommerceMigration.RollbackMigration();
                Assert.Equal(0, conn.QuerySingle<int>("select count(*) from mbiz.kontrahent_adres where kontr_id = 97001"));
                conn.Execute("delete from mbiz.kontrahent where kontr_id in (97001, 97002)");
            }
        }
    }
}
