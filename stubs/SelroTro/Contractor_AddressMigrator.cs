// Stand-in for the ERP's contractor address migrator (SelroTro.MotoDB.Kontrahent.MigrationHelpers):
// copies each contractor's address from kontrahent into a kontrahent_adres row, remembers the ids it
// created (to save, restore and roll back) and the contractors it could not migrate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Dapper;
using Newtonsoft.Json;
using SelroTro.MotoDB;

namespace SelroTro.MotoDB.Kontrahent.MigrationHelpers
{
    public class Contractor_AddressMigrator
    {
        /// <summary>Contractors not migrated: contractor id and the reason.</summary>
        public List<KeyValuePair<int, string>> Errors { get; } = new List<KeyValuePair<int, string>>();
        public StringBuilder ProcessMesages { get; } = new StringBuilder();
        List<int> newAddressIds = new List<int>();

        /// <summary>Migrates every contractor that has no address row yet.</summary>
        public Contractor_AddressMigrator()
        {
            using (var conn = SVDBManager.OpenConnection())
            {
                var contractors = conn.Query("select kontr_id, ulica, kod_pocztowy, miejscowosc from mbiz.kontrahent k " +
                    "where not exists (select 1 from mbiz.kontrahent_adres a where a.kontr_id = k.kontr_id) order by kontr_id");
                foreach (var k in contractors)
                {
                    if (string.IsNullOrWhiteSpace((string)k.ulica) || string.IsNullOrWhiteSpace((string)k.miejscowosc))
                    {
                        Log((int)k.kontr_id, "brak danych adresowych", true);
                        continue;
                    }
                    newAddressIds.Add(conn.ExecuteScalar<int>("insert into mbiz.kontrahent_adres (kontr_id, ulica, kod_pocztowy, miejscowosc) " +
                        "values (:kontr_id, :ulica, :kod_pocztowy, :miejscowosc) returning adres_id",
                        new { kontr_id = (int)k.kontr_id, ulica = (string)k.ulica, kod_pocztowy = (string)k.kod_pocztowy, miejscowosc = (string)k.miejscowosc }));
                    Log((int)k.kontr_id, "adres przeniesiony", false);
                }
            }
        }

        void Log(int contractorId, string message, bool error)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} kontrahent {contractorId}: {message}";
            ProcessMesages.AppendLine(line);
            if (!error)
                return;
            Errors.Add(new KeyValuePair<int, string>(contractorId, message));
            Contractor_AddressMigrator_Logs.Logs.Add(line);
        }

        public string GetNewlyCreatedAdressesIdsJson() => JsonConvert.SerializeObject(newAddressIds);

        public void RestoreAddressIdsFromJson(string json) => newAddressIds = JsonConvert.DeserializeObject<List<int>>(json);

        public void DeleteNewlyCreatedAddresses()
        {
            if (newAddressIds.Count > 0)
                using (var conn = SVDBManager.OpenConnection())
                    conn.Execute("delete from mbiz.kontrahent_adres where adres_id in :ids", new { ids = newAddressIds });
            newAddressIds.Clear();
        }

        public void ClearLogs()
        {
            Errors.Clear();
            ProcessMesages.Clear();
            Contractor_AddressMigrator_Logs.Logs.Clear();
            File.Delete(Contractor_AddressMigrator_Logs.LogPath);
        }
    }

    /// <summary>The migration's error lines, written to one file beside the program.</summary>
    public static class Contractor_AddressMigrator_Logs
    {
        internal static readonly List<string> Logs = new List<string>();

        public static string LogPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogiMigracja_Adresy.logs");

        public static void PrintAllLogs() => File.WriteAllLines(LogPath, Logs);
    }

    /// <summary>A contractor the migration could not move.</summary>
    public class AddressMigrationLog
    {
        public int ContractorId { get; }
        public string Error { get; }

        public AddressMigrationLog(KeyValuePair<int, string> error)
        {
            ContractorId = error.Key;
            Error = error.Value;
        }
    }
}
