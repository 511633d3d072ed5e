// Stand-in for the ERP's article prefixes (SelroTro.ObiektyDanych.Prefiksy): the prefixes the
// articles of the artykul table carry, keyed by the prefix.
using System.Collections.Generic;
using System.Linq;
using Dapper;
using SelroTro.MotoDB;

namespace SelroTro.ObiektyDanych
{
    public static class Prefiksy
    {
        public static Dictionary<string, string> ZwrocPrefiksy()
        {
            using (var connection = SVDBManager.OpenConnection())
                return connection.Query<string>("select distinct prefiks from artykul where prefiks is not null order by prefiks")
                    .ToDictionary(p => p, p => p);
        }
    }
}
