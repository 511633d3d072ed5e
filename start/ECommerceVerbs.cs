using System;
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.ECommerce.Migration;
using GALBEVIA.ECommerce.Service;
using GALBEVIA.ECommerce.Token;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>settings: prints the settings and discount profile names; settings NAME VALUE: saves one, in the setting's type.</summary>
        static int Settings(string[] args)
        {
            var service = new ECommerceSettingsService();
            if (args.Length == 2)
            {
                var type = service.GetType().GetProperty(args[0])?.PropertyType ?? typeof(string);
                service.SetSetting(args[0], Convert.ChangeType(args[1], type));
                return 0;
            }
            Print(new[] { service });
            Print(service.GetDiscountProfileNames());
            return 0;
        }

        /// <summary>token LOGIN PASSWORD: a token for the stored login; token decode TOKEN: its user and expiry.</summary>
        static int Token(string[] args)
        {
            if (args[0] == "decode")
            {
                var token = TokenManager.DecodeToken(args[1]);
                if (token != null)
                    Print(new[] { token });
                return 0;
            }
            Console.WriteLine(TokenManager.CreateToken(args[0], args[1]));
            return 0;
        }

        /// <summary>migrate-addresses ACTION...: the actions run in order in one migrator.</summary>
        static int MigrateAddresses(string[] args)
        {
            var actions = new Dictionary<string, Action>
            {
                ["run"] = () => Print(ECommerceMigration.MigrateContractors()),
                ["save-log"] = () => Console.WriteLine(ECommerceMigration.SaveMigrationLog()),
                ["save-ids"] = ECommerceMigration.SaveNewlyCreatedAddressIds,
                ["restore-ids"] = ECommerceMigration.RestoreAddressIdsFromJson,
                ["rollback"] = ECommerceMigration.RollbackMigration,
                ["clear"] = ECommerceMigration.ClearMigrationLogs,
            };
            foreach (var action in args)
                actions[action]();
            return 0;
        }
    }
}
