/*
 * Wraps one shared address migrator behind static calls that report its errors, write its logs and
 * created-address data to files, reload that data, roll back and clear logs. MigrateContractors or
 * the constructor must run first: until the migrator exists, every other method does nothing or
 * returns null.
 */
using SelroTro.MotoDB.Kontrahent.MigrationHelpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GALBEVIA.ECommerce.Migration
{
    public class ECommerceMigration
    {
        /// <summary>
        /// Static, so every instance and every static method share a single migrator.
        /// </summary>
        static Contractor_AddressMigrator migrator;
        public ECommerceMigration()
        {
            if (migrator == null)
            {
                migrator = new Contractor_AddressMigrator();
            }
        }
        /// <summary>
        /// Returns one log entry per error the migrator currently holds, or an empty list if it has
        /// none.
        /// </summary>
        public static List<AddressMigrationLog> MigrateContractors()
        {
            if (migrator == null)
            {
                migrator = new Contractor_AddressMigrator();
            }
            var errors = new List<AddressMigrationLog>();
            foreach (var error in migrator.Errors)
            {
                errors.Add(new AddressMigrationLog(error));
            }
            return errors;
        }
        public static string SaveMigrationLog()
        {
            if (migrator != null)
            {
                Contractor_AddressMigrator_Logs.PrintAllLogs();
                // Appends rather than overwrites, so repeated saves build up in the same file.
                File.AppendAllText(Contractor_AddressMigrator_Logs.LogPath, migrator.ProcessMesages.ToString());
                return Contractor_AddressMigrator_Logs.LogPath; 
            }
            return null;
        }
        public static void SaveNewlyCreatedAddressIds()
        {
            if (migrator != null)
            {
                var data = migrator.GetNewlyCreatedAdressesIdsJson();
                // A fixed timestamp format, so that the file name holds no '/' in any culture.
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogiMigracja_AddressIds" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".logs");
                // Two saves within the same second produce the same name, so the later one
                // replaces the earlier.
                File.WriteAllText(path, data);
            }
        }
        public static void RestoreAddressIdsFromJson()
        {
            if (migrator != null)
            {
                // The pattern matches the files that SaveNewlyCreatedAddressIds writes.
                var files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "LogiMigracja_AddressIds*.logs");
                var fileInfos = new List<FileInfo>();
                foreach (var item in files)
                {
                    fileInfos.Add(new FileInfo(item));
                }
                // Newest by creation time comes first; if no file matches, indexing element 0
                // throws ArgumentOutOfRangeException.
                fileInfos = fileInfos.OrderByDescending(x => x.CreationTime).ToList();
                var data = File.ReadAllText(fileInfos[0].FullName);
                migrator.RestoreAddressIdsFromJson(data);
            }
        }
        public static void RollbackMigration()
        {
            if (migrator != null)
            {
                // Acts on whatever address ids the migrator holds at this point, including any
                // loaded by RestoreAddressIdsFromJson.
                migrator.DeleteNewlyCreatedAddresses();
            }
        }
        public static void ClearMigrationLogs()
        {
            if (migrator != null)
            {
                migrator.ClearLogs();
            }
        }

    }
}
