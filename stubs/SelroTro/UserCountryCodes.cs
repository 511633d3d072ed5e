// Stand-in for the ERP's country dictionary (SelroTro.MotoCls.Common.CountryCodes.UserCountryCodes):
// the ISO 3166 code of a country given by its name in capitals (Polish or English).
using System.Collections.Generic;

namespace SelroTro.MotoCls.Common.CountryCodes
{
    public static class UserCountryCodes
    {
        static readonly Dictionary<string, string> Codes = new Dictionary<string, string>
        {
            ["POLSKA"] = "PL", ["POLAND"] = "PL", ["NIEMCY"] = "DE", ["GERMANY"] = "DE", ["CZECHY"] = "CZ", ["CZECH REPUBLIC"] = "CZ",
            ["SŁOWACJA"] = "SK", ["SLOVAKIA"] = "SK", ["WIELKA BRYTANIA"] = "GB", ["UNITED KINGDOM"] = "GB",
        };

        /// <summary>Null for a name it does not know.</summary>
        public static string GetCountryCode(string countryName) =>
            Codes.TryGetValue(countryName, out var code) ? code : null;
    }
}
